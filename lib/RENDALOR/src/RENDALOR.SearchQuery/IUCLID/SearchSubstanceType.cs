namespace RENDALOR.SearchQuery.IUCLID
{
    /// <summary>IUCLID substance types a search accepts.</summary>
    public enum SearchSubstanceType
    {
        Mono,
        Multi,
        Polymer,
        UVCB,
        Micro,
        Any
    }
}
