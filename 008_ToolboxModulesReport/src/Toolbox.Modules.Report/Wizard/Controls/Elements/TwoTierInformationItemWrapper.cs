/*
 * Adapts an InformationItemWrapper for two-tier selection lists, exposing its icon and cloning
 * into a new selection item that shares the same wrapper.
 */
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Report;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.TTSC;
using System;
using Brushes = System.Windows.Media.Brushes;

namespace Toolbox.Modules.Report.Wizard.Controls.Elements
{
    /// <summary>
    /// TwoTierInformationItemWrapper
    /// </summary>
    /// <seealso cref="Toolbox.Infrastructure.TTSC.TwoTierSelectionExtendedItem" />
    public partial class TwoTierInformationItemWrapper : TwoTierSelectionExtendedItem
    {
        /// <summary>
        /// The information item wrapper
        /// </summary>
        public readonly InformationItemWrapper InfoItemWrapper;

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The clone shares the wrapper rather than copying it. It passes true only when
            // IsSelected is true, and it keeps the selected sub-source.
            return new TwoTierInformationItemWrapper(InfoItemWrapper, IsSelected == true) { SelectedSubSource = SelectedSubSource };
        }

        public Uri IconUri => InfoItemWrapper.IconUri;
    }
}
