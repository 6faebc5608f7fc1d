namespace RENDALOR.SearchQuery.IUCLID.WEB
{
    /// <summary>Roles of a substance in IUCLID in which an identifier is searched.</summary>
    public enum IUCLIDEntitySearchIn
    {
        RepresentativeSubstance,
        Constituent,
        Impurity,
        Additive,
        TestMaterial
    }
}
