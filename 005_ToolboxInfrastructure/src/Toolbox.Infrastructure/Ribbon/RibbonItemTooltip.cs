using RENDALOR.Localization;

namespace Toolbox.Infrastructure.Ribbon
{
    /// <summary>
    /// Tooltip descriptor.
    /// </summary>
    public class RibbonItemTooltip
    {
        /// <summary>
        /// Gets or sets the name of the tooltip HEADER element.
        /// </summary>
        /// <value>
        /// The name of the tooltip.
        /// </value>
        public DynamicString Header { get; set; }

        /// <summary>
        /// Gets or sets the name of the tooltip body element.
        /// </summary>
        /// <value>
        /// The name of the tooltip.
        /// </value>
        public DynamicString Body { get; set; }
    }
}
