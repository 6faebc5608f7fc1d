using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Toolbox.Client.Declarations;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.Infrastructure.EndpointSelection;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;
using Toolbox.Infrastructure.Views.MF;

namespace Toolbox.Infrastructure.DialoggifiedModules
{
    /// <summary>
    /// Whether a target endpoint was defined.
    /// </summary>
    public class SelectTargetEndpointStatus
    {
        public bool isSuccess;
    }

    /// <summary>
    /// What a module asks when it wants the target endpoint of a list defined.
    /// </summary>
    public class SelectTargetEndpointArgs
    {
        /// <summary>Gets or sets a list below the one defined that is kept (not deleted) when the endpoint changes.</summary>
        public IChemicalList ChildListNotToBeDeleted { get; set; }

        /// <summary>Gets or sets a value indicating whether to ask Yes/No before the endpoint is changed.</summary>
        public bool MessageBoxYesNo { get; set; }

        /// <summary>Gets or sets the list whose target endpoint is defined (null: the selected list).</summary>
        public IChemicalList ResolveEndpointLabelForSubstanceList { get; set; }

        /// <summary>Gets or sets a value indicating whether the data matrix column chosen was made by the user.</summary>
        public bool SubSelectionColumUserCreated { get; set; }

        public SelectTargetEndpointStatus Status { get; set; } = new SelectTargetEndpointStatus();
    }

    /// <summary>
    /// Shows the dialogs that several commands share: the CAS search, the query tool window and the target endpoint selection.
    /// </summary>
    [Export]
    public class DialogWorkshop
    {
        /// <summary>
        /// Gets the workshop of the program (its imports satisfied by the caller).
        /// </summary>
        public static DialogWorkshop Instance { get; } = new DialogWorkshop();

        [Import]
        public IDocumentTree DocumentTree { get; set; }

        [Import]
        public IDialogService DialogService { get; set; }

        [Import]
        public IToolboxClientService ClientService { get; set; }

        [Import]
        public IFactoryEndpointSelection EndpointSelection { get; set; }

        /// <summary>
        /// Searches by CAS number into the selected document.
        /// </summary>
        public async void SelectCasToolboxSearchAndContinue(IToolboxClientService clientService)
        {
            await clientService.Client.UIExecuteCasSearchAsync(DocumentTree.SelectedDocument);
        }

        /// <summary>
        /// Searches the selected document's chemicals by the value of a property: a further identifier, or an IUCLID id when the
        /// properties are IUCLID entity types; the list found goes to <see cref="QueryToolMF.SearchCompletedCallback"/>.
        /// </summary>
        public async void DisplayQueryToolSearchWindow(QueryToolMF model)
        {
            var document = DocumentTree.SelectedDocument;
            var iuclid = model.PropertyIds.Count > 0 && model.PropertyIds.All(RENDALOR.SearchQueries.IUCLIDEndpoint.IUCLIDEndpointSearchConstants.IUCLIDSearchAllowProps.Contains);
            var list = iuclid
                ? await ClientService.Client.UIExecuteIUCLIDIdSearchAsync(document)
                : await ClientService.Client.UIExecuteCustomIdSearchAsync(document);
            model.SearchCompletedCallback?.Invoke(list);
        }

        /// <summary>
        /// Lets the user choose the target endpoint of the list (the selected one when none is given) and starts setting it; false when cancelled.
        /// </summary>
        public bool SelectTargetEndpointWindowAndContinue(IChemicalList childListNotToBeDeleted, bool messageBoxYesNo, IChemicalList list,
            string section, string title, bool subSelectionColumnUserCreated, bool applyTreeHierarchy, SelectTargetEndpointStatus status,
            bool applyToChildren = false, Func<IChemicalList, bool> predicate = null)
        {
            list ??= DocumentTree.SelectedChemicalList;
            if (list == null || (predicate != null && !predicate(list)))
            {
                return false;
            }

            if (messageBoxYesNo && !DialogService.Confirm(title, section))
            {
                return false;
            }

            var window = EndpointSelection.CreateLatest();
            window.ApplyTreeHierarchyOnActiveList = applyTreeHierarchy;
            if (list.TargetEndpoint?.Producer is ITreeNodeEndpoint current)
            {
                window.SelectedEndpoint = new DesignationOrdered(current.RigidPath, current.Description, current.FlexPathNames);
            }

            if (!DialogService.ShowDialog(window as Window))
            {
                return false;
            }

            _ = ClientService.Client.SetTargetEndpointAsync(list, new DesignationOrderedWithRelevant(window.SelectedEndpoint, null), applyToChildren);
            status.isSuccess = true;
            return true;
        }
    }
}
