using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Reporting.InfoItems;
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
        /// Gets or sets the producers of new items that the program's parts export.
        /// </summary>
        [ImportMany]
        public IEnumerable<IToolboxInfoItemProducer> AllInfoProducers { get; set; }

        /// <summary>
        /// The user edits the items the user made.
        /// </summary>
        public bool CanEditInformationItem(IInformationItem infoItem) => infoItem.IsUserCreated;

        /// <summary>
        /// Lets the user rename the item; the renamed item, or null when cancelled.
        /// </summary>
        public async Task<InfoItemRef> EditInformationItem(IChemicalList chemList, InfoItemRef infoItemRef)
        {
            if (!DialogService.RequestInput(infoItemRef.InfoItem.Domain, "Caption", infoItemRef.InfoItem.Caption, out string caption))
            {
                return null;
            }

            var edited = infoItemRef.InfoItem.DeepClone();
            edited.Caption = caption;
            await chemList.Document.OwnerClient.UpdateInfoItemAsync(chemList, edited);
            return new InfoItemRef(edited, chemList.Id);
        }

        /// <summary>
        /// Asks the user for the text of a new item (the one producer, <see cref="UserTextInfoItemProducer"/>, makes text items) and
        /// adds the item to the list; the item, or null when cancelled.
        /// </summary>
        public async Task<IInformationItem> ProduceInfoItem(IToolboxInfoItemProducer producer, IChemicalList chemList)
        {
            if (!DialogService.RequestInput(producer.Caption, "Text", string.Empty, out string text))
            {
                return null;
            }

            var item = new UserTextInfoItem(producer.Domain, text);
            await chemList.Document.OwnerClient.AddInfoItemAsync(chemList, item);
            return item;
        }

        public Task RemoveInfoItem(IChemicalList chemList, IInformationItem infoItem) => chemList.Document.OwnerClient.RemoveInfoItemAsync(chemList, infoItem);
    }
}
