using System;
using System.Drawing;
using Toolbox.General.EndpointTree;

namespace Toolbox.General.Relevancy
{
    /// <summary>
    /// Single designation relevancy container
    /// </summary>
    [Serializable]
    public class DesignationRelevancy
    {
        /// <summary>
        /// These are public mutable static fields, so reassigning one changes the colour for every
        /// instance.
        /// </summary>
        public static Color PlausibleAColor = Color.FromArgb(237, 125, 49);

        public static Color Suitable = Color.FromArgb(112, 173, 71);

        /// <summary>
        /// Endpoint tree designation for which this information is related
        /// </summary>
        public Designation Designation;

        /// <summary>
        /// Guid of specific item which is relevant, when designation is Item designation
        /// </summary>
        public Guid ItemGuid;

        /// <summary>
        /// The relevancy of the selected designation
        /// </summary>
        public RelevancyType Relevancy;

        public Color RelevancyColor
        {
            get
            {
                // Plausible and PlausibleAlways share one colour. Every other relevancy, including
                // any added later, shows as transparent.
                switch (this.Relevancy)
                {
                    case RelevancyType.Plausible:
                    case RelevancyType.PlausibleAlways:
                        return DesignationRelevancy.PlausibleAColor;
                    case RelevancyType.Suitable:
                        return DesignationRelevancy.Suitable;
                    default:
                        return Color.Transparent;
                }
            }
        }

    }
}
