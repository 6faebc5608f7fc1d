namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Views
{
    /// <summary>
    /// The list of chemicals a series of data points of a view belongs to.
    /// </summary>
    public enum EnGfStateViewChemListType
    {
        List,
        CalcEntry,
        VodkaDataGpFitCalcEntry,
        DataGap,
        IntermediateChemList,
        OptionalList,
        Fit,
        Prediction
    }
}
