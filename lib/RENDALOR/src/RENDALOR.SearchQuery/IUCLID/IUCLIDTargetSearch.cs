namespace RENDALOR.SearchQuery.IUCLID
{
    /// <summary>IUCLID entities a search looks in.</summary>
    public enum IUCLIDTargetSearch
    {
        DataSet,
        RegistrationDossier
    }
}
