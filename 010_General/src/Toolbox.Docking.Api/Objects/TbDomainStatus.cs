namespace Toolbox.Docking.Api.Objects
{
    /// <summary>
    /// Result of checking a chemical against an applicability domain.
    /// </summary>
    public enum TbDomainStatus
    {
        Undefined,
        NotApplicable,
        OutOfDomain,
        InDomain
    }
}
