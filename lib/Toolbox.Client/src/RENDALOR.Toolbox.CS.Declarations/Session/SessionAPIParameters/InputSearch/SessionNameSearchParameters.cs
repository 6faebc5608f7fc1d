using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch
{
    /// <summary>
    /// Searches the chemicals of the session's sources by name and puts those found into a list of the document.
    /// </summary>
    public class SessionNameSearchParameters : SessionListParameters
    {
        public SessionNameSearchParameters(int documentId, string name, SearchNameOptions options)
            : base(documentId, -1)
        {
            Name = name;
            Options = options;
        }

        public string Name { get; }

        public SearchNameOptions Options { get; }
    }
}
