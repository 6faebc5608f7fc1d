/*
 * Carries a gap filling state list and a set of data point ids as event data. The constructor
 * stores both arguments as given, with no null checks.
 */
using System;
using System.Collections.Generic;
using Toolbox.Client.Declarations;

namespace Toolbox.UI.WPF.Controls.GapFilling.Custom_EventArgs
{
    public class ChemicalListDataPointEventArgs : EventArgs, IChemicalListArgs
    {
        public IGapFillingStateList StateList { get; set; }

        public IEnumerable<int> DatapointIds { get; set; }

        public ChemicalListDataPointEventArgs(IGapFillingStateList stateList, IEnumerable<int> dataPointIds)
        {
            DatapointIds = dataPointIds;
            StateList = stateList;
        }
    }
}
