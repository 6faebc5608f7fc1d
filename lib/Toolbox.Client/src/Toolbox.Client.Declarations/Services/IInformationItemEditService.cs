using System.Collections.Generic;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems;
using Toolbox.Client.Declarations.Report;
using Toolbox.General.Reporting;

namespace Toolbox.Client.Declarations.Services
{
    /// <summary>
    /// Making, editing and deleting the information items of a list; the shell provides it.
    /// </summary>
    public interface IInformationItemEditService
    {
        /// <summary>
        /// Gets the producers of new information items.
        /// </summary>
        IEnumerable<IToolboxInfoItemProducer> AllInfoProducers { get; }

        bool CanEditInformationItem(IInformationItem infoItem);

        /// <summary>
        /// Lets the user edit the item; the edited item, or null when cancelled.
        /// </summary>
        Task<InfoItemRef> EditInformationItem(IChemicalList chemList, InfoItemRef infoItemRef);

        /// <summary>
        /// Lets the user make a new item with the producer; the item, or null when cancelled.
        /// </summary>
        Task<IInformationItem> ProduceInfoItem(IToolboxInfoItemProducer producer, IChemicalList chemList);

        Task RemoveInfoItem(IChemicalList chemList, IInformationItem infoItem);
    }
}
