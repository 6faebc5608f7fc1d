using RENDALOR.Toolbox.CS.Declarations.Declarations;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data
{
    /// <summary>
    /// Sets which of the values of its cells a data matrix row shows: all, their mean, the lowest or the highest.
    /// </summary>
    public class SessionFilterResultsParameters : SessionListParameters
    {
        public SessionFilterResultsParameters(int listId, int documentId, int producerId, ResultFilterType filterType)
            : base(documentId, listId)
        {
            ProducerId = producerId;
            FilterType = filterType;
        }

        public int ProducerId { get; }

        public ResultFilterType FilterType { get; }
    }

    /// <summary>
    /// Answer to <see cref="SessionFilterResultsParameters"/>.
    /// </summary>
    public class SessionFilterResultsResult : SessionBasicResult
    {
    }
}
