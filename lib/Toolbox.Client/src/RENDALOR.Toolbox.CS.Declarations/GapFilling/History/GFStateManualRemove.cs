namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.History
{
    /// <summary>
    /// Data marked or removed by hand.
    /// </summary>
    public class GFStateManualRemove : GFStateHistoryItem
    {
        public override string Reason => "Manually removed";
    }
}
