namespace Toolbox.Docking.Api.Chemical
{
    /// <summary>
    /// Type of a chemical (substance), as passed through the docking API.
    /// </summary>
    public enum ChemicalType
    {
        Unspecified,
        Mono,
        Multi,
        Polymer,
        UVCB,
        TransformationProducts,
        Tautomers,
        Other,
        Microorganism
    }
}
