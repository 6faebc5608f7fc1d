using System.Collections.Generic;
using Toolbox.General.Reporting;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems
{
    /// <summary>
    /// Asks for the information items that can be reported for a list (or a prediction of it).
    /// </summary>
    public class GetInfoItemsParameters : SessionListParameters
    {
        public GetInfoItemsParameters(int documentId, int listId, bool includeAvailable, bool includeListItems, int? predictionId)
            : base(documentId, listId)
        {
            IncludeAvailable = includeAvailable;
            IncludeListItems = includeListItems;
            PredictionId = predictionId;
        }

        /// <summary>
        /// Gets a value indicating whether the items the server offers for any list are included.
        /// </summary>
        public bool IncludeAvailable { get; }

        /// <summary>
        /// Gets a value indicating whether the items added to the list are included.
        /// </summary>
        public bool IncludeListItems { get; }

        public int? PredictionId { get; }
    }

    public class GetInfoItemsResult : SessionBasicResult
    {
        public List<InfoItemRef> InfoItems { get; set; } = new List<InfoItemRef>();
    }

    /// <summary>
    /// Adds an information item to a list.
    /// </summary>
    public class AddInfoItemParameters : SessionListParameters
    {
        public AddInfoItemParameters(int documentId, int listId, IInformationItem infoItem)
            : base(documentId, listId)
        {
            InfoItem = infoItem;
        }

        public IInformationItem InfoItem { get; }
    }

    /// <summary>
    /// Replaces the information item of a list that has the same id.
    /// </summary>
    public class UpdateInfoItemParameters : SessionListParameters
    {
        public UpdateInfoItemParameters(int documentId, int listId, IInformationItem infoItem)
            : base(documentId, listId)
        {
            InfoItem = infoItem;
        }

        public IInformationItem InfoItem { get; }
    }

    /// <summary>
    /// Removes an information item from a list.
    /// </summary>
    public class RemoveInfoItemParameters : SessionListParameters
    {
        public RemoveInfoItemParameters(int documentId, int listId, IInformationItem infoItem)
            : base(documentId, listId)
        {
            InfoItem = infoItem;
        }

        public IInformationItem InfoItem { get; }
    }

    public class InfoItemResult : SessionBasicResult
    {
    }
}
