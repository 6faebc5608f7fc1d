using System;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    /// <summary>
    /// A chemical (identifier) node of a tree was selected.
    /// </summary>
    public class ChemicalNodeEventArg : EventArgs
    {
        /// <summary>
        /// Only the chemical's identifier is carried, not the node.
        /// </summary>
        public ChemicalNodeEventArg(Guid chemicalId)
        {
            ChemicalId = chemicalId;
        }

        public Guid ChemicalId { get; }
    }
}
