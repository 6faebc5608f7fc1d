namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Views
{
    /// <summary>
    /// The kind of a curve of a view.
    /// </summary>
    public enum EnGfStateViewPointsCurveType
    {
        ValidFit,
        OmittedFit,
        ExtendedFit,
        VarianceLimit,
        AnaloguesSpecificToTargets,
        Bin
    }
}
