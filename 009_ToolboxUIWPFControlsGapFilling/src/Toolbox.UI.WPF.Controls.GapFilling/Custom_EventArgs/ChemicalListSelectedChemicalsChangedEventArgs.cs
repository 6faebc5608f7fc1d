using System;
using System.Collections.Generic;
using Toolbox.Client.Declarations;

namespace Toolbox.UI.WPF.Controls.GapFilling.Custom_EventArgs
{
    public class ChemicalListSelectedChemicalsChangedEventArgs : ChemicalListEventArgs
    {
        /// <summary>
        /// Gets the ids of chemicals which belong to this selectedChemicalsChanged event arg
        /// </summary>
        public IEnumerable<Guid> ChemIds
        {
            get { return _chemIds; }
        }

        private readonly IEnumerable<Guid> _chemIds;

        public ChemicalListSelectedChemicalsChangedEventArgs(IChemicalList chemicalList, IEnumerable<Guid> chemIds)
            : base(chemicalList)
        {
            _chemIds = chemIds;
        }
    }
}
