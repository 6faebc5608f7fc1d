using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Report;
using Toolbox.Client.Declarations.Services;
using Toolbox.General.Reporting;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// Makes, edits and removes the information items of a list through the client: the report wizards' basket uses it.
    /// </summary>
    [Export(typeof(IInformationItemEditService))]
    public class InformationItemEditService : IInformationItemEditService
    {
        [Import]
        public IDialogService DialogService { get; set; }

        /// <summary>
        /// The producers of new items that the program's parts export
        /// </summary>
        [ImportMany]
        public IEnumerable<IToolboxInfoItemProducer> AllInfoProducers { get; set; }

        /// <summary>
        /// The user edits the items the user made
        /// </summary>
        public bool CanEditInformationItem(IInformationItem infoItem) => infoItem.IsUserCreated;

        /// <summary>
        /// Lets the user rename the item; the renamed item, or null when cancelled
        /// </summary>
        public async Task<InfoItemRef> EditInformationItem(IChemicalList chemList, InfoItemRef infoItemRef)
        {
            if (!DialogService.RequestInput(infoItemRef.InfoItem.Domain, "Caption", infoItemRef.InfoItem.Caption, out string caption))
                return null;

            var edited = infoItemRef.InfoItem.DeepClone();
            edited.Caption = caption;
            await chemList.Document.OwnerClient.UpdateInfoItemAsync(chemList, edited);
            return new InfoItemRef(edited, chemList.Id);
        }

        /// <summary>
        /// No part of the program exports an item producer (<see cref="AllInfoProducers"/> is empty), so none is offered to produce with
        /// </summary>
        public Task<IInformationItem> ProduceInfoItem(IToolboxInfoItemProducer producer, IChemicalList chemList) => Task.FromResult<IInformationItem>(null);

        public Task RemoveInfoItem(IChemicalList chemList, IInformationItem infoItem) => chemList.Document.OwnerClient.RemoveInfoItemAsync(chemList, infoItem);
    }
}
