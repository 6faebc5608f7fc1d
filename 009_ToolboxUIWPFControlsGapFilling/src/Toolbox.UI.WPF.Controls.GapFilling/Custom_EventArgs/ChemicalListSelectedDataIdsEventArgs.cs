/*
 * Event data pairing a gap-filling state list with a set of selected integer data ids; all three
 * properties stay settable after construction.
 */
using System;
using System.Collections.Generic;
using Toolbox.Client.Declarations;

namespace Toolbox.UI.WPF.Controls.GapFilling.Custom_EventArgs
{
    public class ChemicalListSelectedDataIdsEventArgs : EventArgs, IChemicalListArgs
    {
        public IGapFillingStateList StateList { get; set; }
        public ISet<int> DataIds { get; set; }
        public bool AutoScroll { get; set; }

        public ChemicalListSelectedDataIdsEventArgs(IGapFillingStateList list, ISet<int> dataIds)
        {
            StateList = list;
            // Defaults to true unless a caller clears it afterwards.
            AutoScroll = true;
            DataIds = dataIds;
        }
    }
}
