namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.DataMatrix
{
    /// <summary>
    /// Result of committing the column mapping of an imported file.
    /// </summary>
    public class ImportMappingResult : SessionBasicResult
    {
    }

    /// <summary>
    /// Result of associating the columns of an imported file with endpoints.
    /// </summary>
    public class ImportAssociationResult : SessionBasicResult
    {
    }

    /// <summary>
    /// Result of importing a file.
    /// </summary>
    public class ImportCommitResult : SessionBasicResult
    {
    }
}
