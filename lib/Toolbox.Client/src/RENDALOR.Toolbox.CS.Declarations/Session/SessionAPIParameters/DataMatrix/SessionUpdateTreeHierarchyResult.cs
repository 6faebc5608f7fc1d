namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.DataMatrix
{
    /// <summary>
    /// Answer to <see cref="SessionUpdateTreeHierarchyParameters"/>.
    /// </summary>
    public class SessionUpdateTreeHierarchyResult : SessionBasicResult
    {
    }
}
