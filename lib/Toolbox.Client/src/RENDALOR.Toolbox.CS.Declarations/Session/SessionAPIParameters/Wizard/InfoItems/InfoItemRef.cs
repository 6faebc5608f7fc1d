using System;
using Toolbox.General.Reporting;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems
{
    /// <summary>
    /// Reference to an information item of a report.
    /// </summary>
    [Serializable]
    public class InfoItemRef
    {
        public InfoItemRef(IInformationItem infoItem, int listId)
        {
            InfoItem = infoItem;
            ListId = listId;
        }

        public IInformationItem InfoItem { get; }

        /// <summary>
        /// Gets the list the item was made for.
        /// </summary>
        public int ListId { get; }
    }
}
