using System;

namespace Toolbox.Client.Declarations.GapFilling
{
    /// <summary>
    /// Something happened to the state of a gap filling list.
    /// </summary>
    public class GapFillListEventArg : EventArgs
    {
        public GapFillListEventArg(IGapFillingStateList gapFillList)
        {
            GapFillList = gapFillList;
        }

        public IGapFillingStateList GapFillList { get; }
    }
}
