namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.History
{
    /// <summary>
    /// Data marked because of the value of a parameter (the data source they come from).
    /// </summary>
    public class GFStateFilterByParamValue : GFStateHistoryItem
    {
        public GFStateFilterByParamValue(string parameterValue)
        {
            ParameterValue = parameterValue;
        }

        public string ParameterValue { get; }

        public override string Reason => $"Filtered by {ParameterValue}";
    }
}
