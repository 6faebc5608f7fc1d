/*
 * Implements the controller's MEF property imports and the handlers behind its commands:
 * undo/redo, new, save and close document, opening and selecting from databases, inventories and
 * metabolite databases, identifier searches, list deletion and target endpoint selection. Most
 * handlers read DocumentTree.SelectedDocument and pass it to ClientService.Client, which does the
 * work asynchronously, often without the handler awaiting it. The workflow mode lives in a field,
 * and changes go out through an event whose accessors forward to a private delegate. Handlers that
 * open IUCLID-backed sources first check ApplicationArguments.IsIUCLIDExist() and send the user to
 * configuration when it fails. Closing several documents runs one document at a time, as a chain
 * of continuations on the caller's synchronization context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Helpers;
using Toolbox.Client.Declarations.Services;
using Toolbox.General.Substance.QA;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;
using Toolbox.Modules.Input.Properties;
using Prism.Commands;
using Toolbox.Infrastructure.DialoggifiedModules;
using Toolbox.Infrastructure.Views.MF;
using RENDALOR.SearchQueries.IUCLIDEndpoint;
using RENDALOR.SearchQuery;

namespace Toolbox.Modules.Input
{
    public partial class InputModuleController : IInputModuleController, ICurrentUIStateService, IMenuItemsProvider<DM_DepictionCellContext>
    {
        #region current UI State
        /// <summary>
        /// Current workflow mode. The setter raises WorkflowTypeChanged on every assignment, even
        /// when the new value equals the old one.
        /// </summary>
        public UIWorkflowType UiWorkflowType 
        { 
            get
            {
                return mSCurrentWorkflowMode;
            }
            set 
            {
                mSCurrentWorkflowMode = value;
                // The null-conditional invoke makes an assignment with no subscribers a plain
                // field write.
                mSWorkflowTypeChanged?.Invoke(this, new UIWorkflowTypeChangedEventArgs(mSCurrentWorkflowMode));
            }
        }
        /// <summary>
        /// The custom accessors store handlers in mSWorkflowTypeChanged, so the UiWorkflowType
        /// setter can invoke that delegate directly.
        /// </summary>
        public event EventHandler<UIWorkflowTypeChangedEventArgs> WorkflowTypeChanged
        {
            add
            {
                mSWorkflowTypeChanged += value;
            }
            remove
            {
                mSWorkflowTypeChanged -= value;
            }
        }
        #endregion


        #region Import
        /// <summary>
        /// Filled by MEF property injection when the controller's imports are satisfied. Nearly
        /// every handler below reads SelectedDocument from it, so it must be set before any command
        /// runs.
        /// </summary>
        [Import]
        public IDocumentTree DocumentTree
        {
            get
            {
                return _documentTree;
            }
            set
            {
                _documentTree = value;
            }
        }


        [Import]
        public IDialogService DialogService
        {
            get
            {
                return _dialogService;
            }
            set
            {
                _dialogService = value;
            }
        }


        /// <summary>
        /// Assigning a non-null service also reloads LastUsedFileNames from the settings key
        /// sLastUsedFilesKey. A missing stored value becomes an empty list, and assigning null
        /// leaves the current list untouched.
        /// </summary>
        [Import]
        public IToolboxSettingsService SettingsService
        {
            get
            {
                return mSSettingsService;
            }
            set
            {
                mSSettingsService = value;
                if (mSSettingsService != null)
                {
                    LastUsedFileNames = mSSettingsService.GetValue<List<string>>(sLastUsedFilesKey) ?? new List<string>();
                }
            }
        }

        [Import]
        public CompositionContainer CompositionContainer { get { return _compositionContainer; } set { _compositionContainer = value; } }

        [Import]
        public IProgressPanel ProgressPanel { get { return _progressPanel; } set { _progressPanel = value; } }

        [Import]
        public IToolboxNotificationService NotificationService { get { return _notificationService; } set { _notificationService = value; } }


        [Import]
        public IKeyboardShortcutsService ShortcutService { get { return _shortcutService; } set { _shortcutService = value; } }

        /// <summary>
        /// AllowDefault lets composition succeed with null when no IWorkflowService export exists,
        /// and AllowRecomposition lets MEF replace the value later. The Lazy defers creating the
        /// service until .Value is first read.
        /// </summary>
        [Import(AllowDefault = true, AllowRecomposition = true)]
        public Lazy<IWorkflowService> WorkflowService { get { return _workflowService; } set { _workflowService = value; } }
        #endregion

        #region Undo-Redo btn
        /// <summary>
        /// Undo is sent only when a document is selected, that document has no running task, and no
        /// workflow is running. The client call is not awaited, so the method returns before the
        /// undo finishes.
        /// </summary>
        private void Undo()
        {
            var document = DocumentTree.SelectedDocument;
            if (document is not null && !document.IsTaskRunning && !WorkflowService.Value.IsWorkflowRunning)
            {
                ClientService.Client.UnDoAsync(document);
            }
        }

        /// <summary>
        /// Same guards as Undo; the redo request is also fire-and-forget.
        /// </summary>
        private void Redo()
        {
            var document = DocumentTree.SelectedDocument;
            if (document is not null && !document.IsTaskRunning && !WorkflowService.Value.IsWorkflowRunning)
            {
                ClientService.Client.ReDoAsync(document);
            }
        }
        #endregion
        #region About
        private void About()
        {
            DialogService.ShowAboutDialog();
        }
        #endregion

        #region New Document

        /// <summary>
        /// async void so it can be bound to a command. Every open document is closed, one after
        /// another, before the client is asked for a new one, and that last request is not awaited.
        /// </summary>
        private async void CreateNewDocument()
        {
            await CloseAllDocumentsAsync();
            ClientService.Client.NewDocumentAsync();
        }

        #endregion Document

        #region Open Document


        #endregion Open Document

        #region Save Document
        /// <summary>
        /// Returns null when there is no document, or it is read-only or disabled, or the user
        /// picks Cancel. It returns true after No (continue without saving) or after a completed
        /// save on Yes, and never returns false.
        /// </summary>
        private async Task<bool?> AskAndSaveDocumentAsync(IDocument document)
        {
            if (document == null || document.IsReadOnly || document.IsEnabled == false)
            {
                return null;
            }

            // Yes, No and Cancel map to save, skip and abort. The returned value tells the caller
            // whether to go on.
            var queryRespond = DialogService.ShowMessageBox(Lang.Client_AskSaveDocumentBeforeOpening, Lang.Common_Save,
                MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

            if (queryRespond == MessageBoxResult.Cancel)
            {
                return null;
            }

            if (queryRespond == MessageBoxResult.No)
            {
                return true;
            }

            await _documentSaveService.SaveDocumentAsync(document, false);
            return true;
        }
        /// <summary>
        /// Shows the save-file dialog on the main thread, with the document extension filter and
        /// the startup directory from global settings as its start folder.
        /// </summary>
        private async Task SaveNewDocument(Action postAction = null)
        {
            string selectedFile = await DialogService.ShowInMainThreadAsync(() =>
                                                                                DialogService.ShowSaveFileDialog(ApplicationArguments.DOCUMENT_FILE_EXTENSION_FILTER,
                                                                                                                    SettingsService.Settings.Global.StartupDirectory));
            // A cancelled dialog yields null, and the method then returns without saving or
            // running postAction.
            if (selectedFile == null)
            {
                return;
            }

            // Saves the currently selected document, not a passed-in one, over the chosen file and
            // forwards postAction to the save service.
            await _documentSaveService.SaveDocumentOverNewFileAsync(DocumentTree.SelectedDocument.Id, selectedFile, true, true, true, postAction);
            return;
        }

        #endregion

        #region Close Document

        /// <summary>
        /// Closes every client document except exceptThis, strictly one after another. It returns
        /// immediately when the client has no document collection.
        /// </summary>
        public async Task CloseAllDocumentsAsync(IDocument exceptThis = null)
        {
            if (ClientService.Client.Documents == null)
            {
                return;
            }
            // ToList takes a snapshot, so closing documents cannot change the sequence being
            // walked.
            var docs = ClientService.Client.Documents.ToList();

            if (exceptThis != null)
            {
                // List.Remove drops the first matching entry and does nothing if exceptThis is not
                // in the list.
                docs.Remove(exceptThis);
            }
            // Aggregate builds a chain that starts from a completed task and appends one
            // continuation per document. For A, B, C it runs close A, then close B, then close C,
            // and awaiting the result waits for the last one.
            await docs.Aggregate(Task.CompletedTask
                                    , (acc, next) =>
                                    {
                                        // FromCurrentSynchronizationContext throws
                                        // InvalidOperationException on a thread without a
                                        // synchronization context, so this must be called from the
                                        // UI thread. Unwrap turns the Task<Task> from the async
                                        // lambda into a task that ends when CloseDocumentAsync
                                        // ends.
                                        return acc.ContinueWith(async task =>
                                        {
                                            // If the preceding step faulted, this step returns
                                            // without closing its document.
                                            if (task != null && task.Exception != null)
                                            {
                                                return;
                                            }
                                            await CloseDocumentAsync(next);
                                        }, TaskScheduler.FromCurrentSynchronizationContext()).Unwrap();
                                    });
        }
        #endregion

        #region Database
        /// <summary>
        /// async void command handler. Without an IUCLID data directory it shows the notification
        /// panel and message, opens the configuration dialog and stops.
        /// </summary>
        private async void OpenDatabase()
        {
            if (!ApplicationArguments.IsIUCLIDExist())
            {
                NotificationService.ChangeVisibility();
                await NotificationService.Notification(_ => _.Notification_Text_IUCLIDDataDirectoryNotFound);
                ApplicationArguments.OpenConfigurationDialog();
                return;
            }

            // A null result means the folder dialog was cancelled, and nothing is opened.
            var selectedDirectory = DialogService.ShowFolderBrowserDialog();

            if (selectedDirectory == null)
            {
                return;
            }

            var directoryName = selectedDirectory.ToString();

            // The selected folder object is converted with ToString and passed to the client as
            // the database location.
            await ClientService.Client.OpenDatabaseAsync(directoryName);
        }

        #endregion Database

        #region Search

        /// <summary>
        /// The whole CAS search flow, including any follow-up, is handed to the dialog workshop
        /// with this controller's ClientService.
        /// </summary>
        private void SearchByCAS()
        {
            _dialogWorkshop.SelectCasToolboxSearchAndContinue(ClientService);
        }
        /// <summary>
        /// async void so it can serve as a command. The query tool runs in PropertyValue mode,
        /// limited to the Ids of the properties the client returns for the identifier group.
        /// </summary>
        public async void SearchByCustomIdAsync()
        {
            var queryToolViewModel = new QueryToolMF(
                                                        QueryToolMode.PropertyValue)
            {
                PropertyIds = (await ClientService.Client.GetAddIdentifierGroupPropertiesAsync()).Select(x => x.Meta.Id).ToList(),
            };

            // The completion callback is attached only when no document is selected. A result with
            // at least one leaf chemical then becomes the selected document; an empty or null
            // result only produces a "no chemicals found" notice.
            if (DocumentTree.SelectedDocument == null)
            {
                queryToolViewModel.SearchCompletedCallback = list =>
                {
                    if (list != null &&
                        list.GetLeafChemicalsCount() > 0)
                    {
                        DocumentTree.SelectedDocument = list.Document;
                        // The notification task is not awaited inside the callback.
                        NotificationService.Notification(_ => _.Notification_Text_AllChemicalsFound);
                    }
                    else
                    {
                        NotificationService.Notification(_ => _.Notification_Text_NoChemicalsFound);
                    }
                };
            }
            _dialogWorkshop.DisplayQueryToolSearchWindow(queryToolViewModel);
        }

        /// <summary>
        /// Same flow as SearchByCustomIdAsync, but the property Ids come from the fixed
        /// IUCLIDSearchAllowProps list, so no awaited call precedes the window.
        /// </summary>
        public async void SearchByIUCLIDIdAsync()
        {
            var queryToolViewModel = new QueryToolMF(
                                                        QueryToolMode.PropertyValue)
            {
                PropertyIds = IUCLIDEndpointSearchConstants.IUCLIDSearchAllowProps,

            };

            if (DocumentTree.SelectedDocument == null)
            {
                queryToolViewModel.SearchCompletedCallback = list =>
                {
                    if (list != null &&
                        list.GetLeafChemicalsCount() > 0)
                    {
                        DocumentTree.SelectedDocument = list.Document;
                        NotificationService.Notification(_ => _.Notification_Text_AllChemicalsFound);
                    }
                    else
                    {
                        NotificationService.Notification(_ => _.Notification_Text_NoChemicalsFound);
                    }
                };
            }
            _dialogWorkshop.DisplayQueryToolSearchWindow(queryToolViewModel);
        }
        #endregion
        #region Select From IUCLID Document
        /// <summary>
        /// The IUCLID check matches OpenDatabase. After it, the user picks a database and
        /// sub-source, the selected document opens that source, and every dialog is refreshed.
        /// </summary>
        private async void SelectFromDatabase()
        {
            if (!ApplicationArguments.IsIUCLIDExist())
            {
                NotificationService.ChangeVisibility();
                await NotificationService.Notification(_ => _.Notification_Text_IUCLIDDataDirectoryNotFound);
                ApplicationArguments.OpenConfigurationDialog();
                return;
            }

            try
            {
                var selectedDocument = DocumentTree.SelectedDocument;
                // no path, so dialog is asking for a database
                if (!SelectSourceFromList(out var abstractPath, out var remoteAddr, SubstanceSourceType.Database))
                {
                    return;
                }

                await ClientService.Client.UIOpenSourceAsync(selectedDocument, SubstanceSourceType.Database, abstractPath, remoteAddr);
                DialogService.RefreshAll();
            }
            catch (Exception ex)
            {
                // Only an exception whose message is exactly "documentInUse" leads to the
                // source-busy notification, shown after a 100 ms delay. Any other exception ends
                // the handler without a message.
                if (ex.Message.Equals(@"documentInUse"))
                {
                    await Task.Delay(100);

                    NotificationService.ChangeVisibility();
                    NotificationService.Notification(_ => _.Notification_Caption_IUCLIDSourceBusy, _ => _.Notification_Text_IUCLIDSourceBusy);
                }
            }
        }
        #endregion

        #region Select From Metabolite Document
        /// <summary>
        /// Mirrors SelectFromDatabase, with MetaboliteDatabase as the source type for both the
        /// selection dialog and the open call.
        /// </summary>
        private async void SelectFromMetaboliteDocument()
        {
            if (!ApplicationArguments.IsIUCLIDExist())
            {
                NotificationService.ChangeVisibility();
                await NotificationService.Notification(_ => _.Notification_Text_IUCLIDDataDirectoryNotFound);
                ApplicationArguments.OpenConfigurationDialog();
                return;
            }

            try
            {
                var selectedDocument = DocumentTree.SelectedDocument;
                // no path, so dialog is asking for a database
                if (!SelectSourceFromList(out var abstractPath, out var remoteAddr, SubstanceSourceType.MetaboliteDatabase))
                {
                    return;
                }

                await ClientService.Client.UIOpenSourceAsync(selectedDocument, SubstanceSourceType.MetaboliteDatabase, abstractPath, remoteAddr);

                DialogService.RefreshAll();
            }
            catch (Exception ex)
            {
                if (ex.Message.Equals(@"documentInUse"))
                {
                    await Task.Delay(100);

                    NotificationService.ChangeVisibility();
                    NotificationService.Notification(_ => _.Notification_Caption_IUCLIDSourceBusy, _ => _.Notification_Text_IUCLIDSourceBusy);
                }
            }
        }

        #endregion

        #region Select From Inventory
        /// <summary>
        /// Command properties bound by the UI. Their setters are private, so only this class
        /// assigns them.
        /// </summary>
        public DelegateCommand NewDocumentCommand { get { return _newDocumentCommand; } private set { _newDocumentCommand = value; } }
        public ParameterCommand CloseDocumentCommand { get { return _closeDocumentCommand; } private set { _closeDocumentCommand = value; } }
        public ParameterCommand SaveDocumentCommand { get { return _saveDocumentCommand; } private set { _saveDocumentCommand = value; } }
        public DelegateCommand OpenDocumentCommand { get { return _openDocumentCommand; } private set { _openDocumentCommand = value; } }
        public DelegateCommand SearchByCASCommand { get { return _searchByCASCommand; } private set { _searchByCASCommand = value; } }
        public DelegateCommand SearchByCustomIdCommand { get { return _searchByCustomIdCommand; } private set { _searchByCustomIdCommand = value; } }
        public DelegateCommand SearchByIUCLIDIdCommand { get { return _searchByIUCLIDIdCommand; } private set { _searchByIUCLIDIdCommand = value; } }
        public DelegateCommand OpenDataBaseCommand { get { return _openDataBaseCommand; } private set { _openDataBaseCommand = value; } }
        public DelegateCommand SelectFromDatabaseCommand { get { return _selectFromDatabaseCommand; } private set { _selectFromDatabaseCommand = value; } }
        public DelegateCommand SelectFromMetaboliteDatabaseCommand { get { return _selectFromMetaboliteDatabaseCommand; } private set { _selectFromMetaboliteDatabaseCommand = value; } }
        public DelegateCommand SelectFromInventoryCommand { get { return _selectFromInventoryCommand; } private set { _selectFromInventoryCommand = value; } }
        public DelegateCommand OpenInventoryCommand { get { return _openInventoryCommand; } private set { _openInventoryCommand = value; } }
        public DelegateCommand OpenMetaboliteDatabaseCommand { get { return _openMetaboliteDatabaseCommand; } private set { _openMetaboliteDatabaseCommand = value; } }

        /// <summary>
        /// Shows the source picker for pSource and returns true when the user confirms. On true,
        /// abstractPath gets the selected source's Caption and remoteAddr the selected sub-source;
        /// on false both stay null. Only Inventory, Database and MetaboliteDatabase are supported;
        /// any other value throws NotImplementedException.
        /// </summary>
        private bool SelectSourceFromList(out string abstractPath, out string remoteAddr, SubstanceSourceType pSource)
        {
            abstractPath = null;
            remoteAddr = null;

            var title = "";
            IReadOnlyList<DatabaseToolboxObjectInfo> infos = null;
            // Each case picks a translated dialog title and takes a snapshot of the matching
            // client collection. For example, Database uses "OpenDatabaseDialog.Title" and
            // ClientService.Client.Databases.
            switch (pSource)
            {
                case SubstanceSourceType.Inventory:
                    title = Lang.ResourceManager.Translate("OpenInventoryDialog.Title");
                    infos = ClientService.Client.Inventories.ToList();
                    break;
                case SubstanceSourceType.Database:
                    title = Lang.ResourceManager.Translate("OpenDatabaseDialog.Title");
                    infos = ClientService.Client.Databases.ToList();
                    break;
                case SubstanceSourceType.MetaboliteDatabase:
                    title = Lang.ResourceManager.Translate("OpenMetaboliteDatabaseDialog.Title");
                    infos = ClientService.Client.MetaboliteDatabases.ToList();
                    break;
                default:
                    throw new NotImplementedException();
            }


            var dialog = new Toolbox.UI.WPF.Dialogs.SelectDataSource.SelectDataSourceDialog(pSource)
            {
                DataSources = infos,
                Title = title
            };

            // Removes the delete entry from the dialog's context menu, so the picker cannot delete
            // sources.
            dialog.RemoveDeleteOptionFromContextMenu();

            var res = true;
            // Dispatcher.Invoke shows the modal dialog on the UI thread and blocks the caller
            // until it closes. GetValueOrDefault(true) counts a null dialog result as confirmed.
            System.Windows.Application.Current.Dispatcher.Invoke(() => res = dialog.ShowDialog().GetValueOrDefault(true));
            if (res)
            {
                abstractPath = dialog.SelectedDataSource.Caption;

                remoteAddr = dialog.SelectedSubSource;
            }
            return res;
        }
        /// <summary>
        /// Passes null path and sub-source for Database and does not await the call.
        /// </summary>
        private void OpenSourceFromList()
        {
            var selectedDocument = DocumentTree.SelectedDocument;
            ClientService.Client.UIOpenSourceAsync(selectedDocument, SubstanceSourceType.Database, null, null);
        }


        /// <summary>
        /// Same as OpenSourceFromList, but for the Inventory source type.
        /// </summary>
        private void OpenInventory()
        {
            var selectedDocument = DocumentTree.SelectedDocument;
            ClientService.Client.UIOpenSourceAsync(selectedDocument, SubstanceSourceType.Inventory, null, null);
        }
        /// <summary>
        /// Same as OpenSourceFromList, but for the MetaboliteDatabase source type.
        /// </summary>
        private void OpenMetaboliteDatabase()
        {
            var selectedDocument = DocumentTree.SelectedDocument;
            ClientService.Client.UIOpenSourceAsync(selectedDocument, SubstanceSourceType.MetaboliteDatabase, null, null);
        }

        /// <summary>
        /// Asks the client to run its own selection flow for Database on the selected document; the
        /// call is not awaited.
        /// </summary>
        private void SelectFromSourceFromList()
        {
            var selectedDocument = DocumentTree.SelectedDocument;
            ClientService.Client.UISelectFromSourceAsync(selectedDocument, SubstanceSourceType.Database);
        }

        /// <summary>
        /// Same as SelectFromSourceFromList, for MetaboliteDatabase.
        /// </summary>
        private void SelectFromMetaboliteList()
        {
            var selectedDocument = DocumentTree.SelectedDocument;
            ClientService.Client.UISelectFromSourceAsync(selectedDocument, SubstanceSourceType.MetaboliteDatabase);
        }

        /// <summary>
        /// Same as SelectFromSourceFromList, for Inventory.
        /// </summary>
        private void SelectFromInventory()
        {
            var selectedDocument = DocumentTree.SelectedDocument;
            ClientService.Client.UISelectFromSourceAsync(selectedDocument, SubstanceSourceType.Inventory);
        }

        #endregion

        /// <summary>
        /// Forwards to the progress panel, which owns the running task.
        /// </summary>
        private void InterruptCurrentTask()
        {
            ProgressPanel.InterruptCurrentTask();
        }

        /// <summary>
        /// Fire-and-forget: the method returns before the client finishes deleting the list.
        /// </summary>
        public void DeleteList(IChemicalList list)
        {
            ClientService.Client.DeleteChemicalListAsync(list);
        }




        /// <summary>
        /// Delete descendant lists of the Document root for a document accessed by document Id.
        /// </summary>
        public void DeleteAllLists(int documentId, Func<IChemicalList, bool> canBeDeletedStatement = null, IChemicalList exceptThis = null)
        {
            // Without exceptThis, the targets are the document's direct child lists. With
            // exceptThis, they are the result of AllListsNotInMyPath() passed through
            // RemoveChildLists, plus exceptThis's own direct child lists. A null
            // canBeDeletedStatement keeps every target, and no delete is awaited.
            var doc = ClientService.Client.FindDocument(documentId);
            List<IChemicalList> listsToRemove;
            if(exceptThis is null)
            {
                listsToRemove = doc.ChildLists.ToList();
            }
            else
            {
                listsToRemove = exceptThis.AllListsNotInMyPath();
                listsToRemove = listsToRemove.RemoveChildLists();
                listsToRemove.AddRange(exceptThis.ChildLists);
            }

            foreach (var list in listsToRemove.Where(list => canBeDeletedStatement == null || canBeDeletedStatement(list)))
            {
                ClientService.Client.DeleteChemicalListAsync(list);
            }
        }
        /// <summary>
        /// An argument that is not SelectTargetEndpointArgs, including null, goes to
        /// ConfigureChemicalList with this instance's container. Otherwise the endpoint window
        /// opens with the argument's fields, the two static endpoint labels and true, and the
        /// workshop's return value is discarded.
        /// </summary>
        public async Task SelectTargetEndpointAsync(object arg)
        {
            if (arg is not SelectTargetEndpointArgs paramms)
            {
                await ConfigureChemicalList(CompositionContainer, arg);
                return;
            }
            _dialogWorkshop.SelectTargetEndpointWindowAndContinue(
                                                                    paramms.ChildListNotToBeDeleted,
                                                                    paramms.MessageBoxYesNo,
                                                                    paramms.ResolveEndpointLabelForSubstanceList,
                                                                                    ResolveEndpointLabelForSubstance_Section,
                                                                    ResolveEndpointLabelForSubstance_Title,
                                                                    paramms.SubSelectionColumUserCreated,
                                                                    true,
                                                                    paramms.Status);
            
        }
        /// <summary>
        /// Static version for callers without a controller instance. It uses the shared
        /// DialogWorkshop instance and returns the workshop result, or ConfigureChemicalList's
        /// result for other argument types.
        /// </summary>
        public static async Task<bool> SelectTargetEndpointAsync(object arg, CompositionContainer compositionContainer)
        {
            if (arg is not SelectTargetEndpointArgs paramms)
            {
                return await ConfigureChemicalList(compositionContainer, arg);
            }
                var  dialogWorkshop = DialogWorkshop.Instance;
                // SatisfyImportsOnce fills the workshop's imports from the given container before
                // use, without registering it for recomposition.
                _ = compositionContainer.SatisfyImportsOnce(dialogWorkshop);
                // Beyond the instance version, this call passes an extra true and a predicate. The
                // predicate ignores its list and tests the captured paramms.Status.isSuccess, so
                // at any moment it returns the same answer for every list.
                return dialogWorkshop.SelectTargetEndpointWindowAndContinue(
                                                                        paramms.ChildListNotToBeDeleted,
                                                                        paramms.MessageBoxYesNo,
                                                                        paramms.ResolveEndpointLabelForSubstanceList,
                                                                                        ResolveEndpointLabelForSubstance_Section,
                                                                                        ResolveEndpointLabelForSubstance_Title,
                                                                        paramms.SubSelectionColumUserCreated, true, paramms.Status, true, predicate: list => paramms.Status.isSuccess == false );
           
        }

        
    }
}
