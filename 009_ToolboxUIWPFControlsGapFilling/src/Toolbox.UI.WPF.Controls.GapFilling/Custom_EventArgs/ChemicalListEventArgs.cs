using System;
using System.Collections.Generic;
using Toolbox.Client.Declarations;

namespace Toolbox.UI.WPF.Controls.GapFilling.Custom_EventArgs
{
    public class ChemicalListEventArgs : EventArgs
    {
        /// <summary>
        /// Chemical List reflecting the list of chemical ids, to which this event was applied
        /// </summary>
        public readonly IChemicalList ChemicalList;

        public ChemicalListEventArgs(IChemicalList chemicalList)
        {
            this.ChemicalList = chemicalList;
        }
    }
}
