/*
 * Turns each TbDomainStatus into a readable label through a ToText extension method.
 */
using Toolbox.Docking.Api.Objects;

namespace Toolbox.General.Helper
{
    public static class DomainHelper
    {
        #region Methods
        public static string ToText(this TbDomainStatus domainStatus)
        {
            switch (domainStatus)
            {
                case TbDomainStatus.Undefined:
                    return "Undefined";
                case TbDomainStatus.NotApplicable:
                    return "Not applicable";
                case TbDomainStatus.OutOfDomain:
                    return "Out of domain";
                case TbDomainStatus.InDomain:
                    return "In domain";
                default:
                    // Any value not matched above falls back to its enum name, or to its number if
                    // no member has that value.
                    return domainStatus.ToString();
            }
        }
        #endregion
    }
}
