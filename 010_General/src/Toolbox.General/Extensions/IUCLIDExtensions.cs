/*
 * Turns an IUCLID identifier type into display text: three known types get readable spaced labels,
 * and any other value falls back to its enum name.
 */
using Toolbox.General.IUCLID;

namespace Toolbox.General.Extensions
{
    public static class IUCLIDExtensions
    {
        public static string Format(this IUCLIDIdType type)
        {
            switch (type)
            {
                case IUCLIDIdType.ReferenceSubstance:
                    return "Reference substance";

                case IUCLIDIdType.EndpointStudy:
                    return "Endpoint study";

                case IUCLIDIdType.Testmaterial:
                    return "Test material";

                default:
                    return type.ToString();
            }
        }
    }
}
