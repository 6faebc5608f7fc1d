/*
 * Wraps another command so that the current document tree selection is checked, by a rule chosen
 * at construction, before that command runs. Execute fetches the document tree and dialog service
 * from the service locator and picks a check by the apartment value. A failing check shows a
 * localized message and blocks the call. A null inner command shows a not-implemented message
 * instead, and the static DisableAll flag silences every wrapper at once. CanExecute and
 * CanExecuteChanged pass through from the inner command.
 */
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;
using Toolbox.Client.Declarations;
using RENDALOR.Localization;
using CommonServiceLocator;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Toolbox.Infrastructure
{
    public class ApartmentCommand : ICommand
    {
        private readonly CommandApartment _commandApartment;
        private readonly ICommand _command;
        /// <summary>
        /// Static, so setting it true makes Execute return early for every ApartmentCommand
        /// instance in the process, without showing any message.
        /// </summary>
        public static Boolean DisableAll { get; set; } = false;

        private void CommandChanged(object sender, EventArgs e) => OnCanExecuteChanged();
        private void OnCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// With no inner command the wrapper reports that it can execute, so a click still reaches
        /// Execute and shows the not-implemented message.
        /// </summary>
        public bool CanExecute(object parameter) => _command?.CanExecute(parameter) ?? true;

        public void Execute(object parameter)
        {
            if (DisableAll)
                return;

            var documentTree = ServiceLocator.Current.GetInstance<IDocumentTree>();
            var dialogService = ServiceLocator.Current.GetInstance<IDialogService>();

            // A null result from either lookup throws InvalidOperationException before any check
            // runs.
            if (documentTree == null || dialogService == null)
                throw new InvalidOperationException();

            if (_command == null)
            {
                DialogNotImplementedCommand(dialogService);
                return;
            }

            bool isAvailable;
            // Each case shows at most one message because the checks chain and stop at the first
            // failure. For example, the gap-filling case first runs the list-selected and not-busy
            // checks, so a missing list shows only the no-list message.
            switch (_commandApartment)
            {
                case CommandApartment.DocumentSingleAccessApartment:
                    isAvailable = IsSelectedDocumentsAvailable(documentTree, dialogService);
                    break;
                case CommandApartment.DocumentMultiAccessApartment:
                    isAvailable = IsDocumentAvailable(documentTree, dialogService);
                    break;
                case CommandApartment.ListSingleAccessApartment:
                    isAvailable = IsSelectedListAvailable(documentTree, dialogService);
                    break;
                case CommandApartment.ListSingleAccessNotGapFillingListApartment:
                    isAvailable = CheckIsGapFillingList(documentTree, dialogService);
                    break;
                case CommandApartment.ListMultiAccessApartment:
                    isAvailable = IsListSelected(documentTree, dialogService);
                    break;

                case CommandApartment.QueryToolApartment:
                    // Passes silently when a document, and no list, is selected. Otherwise it
                    // falls back to the list check, whose messages then explain the failure.
                    isAvailable = IsDocumentSelected(documentTree) || IsSelectedListAvailable(documentTree, dialogService);
                    break;

                // Apartments without a case here run the command without any check.
                default:
                    isAvailable = true;
                    break;
            }

            // A failed check has already shown its message, so nothing more happens here.
            if (isAvailable)
                _command.Execute(parameter);

            #region help functions

            void DialogNotImplementedCommand(IDialogService dialog)
            {
                dialog.ShowMessage(Toolbox.Infrastructure.Properties.Lang.ResourceManager.Translate("Message.FeatureNotImplemented"), Toolbox.Infrastructure.Properties.Lang.ResourceManager.Translate("Message.Toolbox"));
            }

            void DialogOperationProgress(IDialogService dialog)
            {
                dialog.ShowMessage(Toolbox.Infrastructure.Properties.Lang.ResourceManager.Translate("Message.AnotherOperationProgress"), Toolbox.Infrastructure.Properties.Lang.ResourceManager.Translate("Message.Toolbox"));
            }
            void DialogNonGapFillingListSelection(IDialogService dialog)
            {
                dialog.ShowMessage(Toolbox.Infrastructure.Properties.Lang.ResourceManager.Translate("Message.SelectNonGapFillingList"), Toolbox.Infrastructure.Properties.Lang.ResourceManager.Translate("Message.Toolbox"));
            }
            void DialogSelectDocument(IDialogService dialog)
            {
                dialog.ShowMessage(Toolbox.Infrastructure.Properties.Lang.ResourceManager.Translate("Message.NoDocumentSelected"), Toolbox.Infrastructure.Properties.Lang.ResourceManager.Translate("Message.Toolbox"));
            }
            void DialogSelectList(IDialogService dialog)
            {
                dialog.ShowMessage(Toolbox.Infrastructure.Properties.Lang.ResourceManager.Translate("Message.NoListSelected"), Toolbox.Infrastructure.Properties.Lang.ResourceManager.Translate("Message.Toolbox"));
            }

            // Silent check, unlike the others: a selected list makes it false even when a document
            // is also selected.
            bool IsDocumentSelected(IDocumentTree dt)
                => dt.SelectedDocument != null && dt.SelectedChemicalList == null;
            bool IsListSelected(IDocumentTree dt, IDialogService ds)
            {
                if (dt.SelectedChemicalList == null)
                {
                    DialogSelectList(ds);
                    return false;
                }
                return true;
            }
            bool CheckIsGapFillingList(IDocumentTree dt, IDialogService ds)
            {
                if (!IsSelectedListAvailable(dt, ds))
                    return false;
                var selList = dt.SelectedChemicalList;
                // Gap-filling state lists are refused for this apartment even when they are
                // selected and idle.
                if (selList is IGapFillingStateList)
                {
                    DialogNonGapFillingListSelection(ds);
                    return false;
                }
                return true;
            }
            bool IsSelectedListAvailable(IDocumentTree dt, IDialogService ds)
            {
                if (!IsListSelected(dt, ds))
                    return false;
                var selList = dt.SelectedChemicalList;
                if (IsListProcessing(selList))
                {
                    DialogOperationProgress(ds);
                    return false;
                }
                return true;
            }
            bool IsDocumentAvailable(IDocumentTree dt, IDialogService ds)
            {
                if (dt.SelectedDocument == null)
                {
                    DialogSelectDocument(ds);
                    return false;
                }
                return true;
            }

            bool IsSelectedDocumentsAvailable(IDocumentTree dt, IDialogService ds)
            {
                if (!IsDocumentAvailable(dt, ds))
                    return false;
                var selDoc = dt.SelectedDocument;
                // The selected document goes through the same recursive busy test as a list, so a
                // running task anywhere under it blocks the command.
                if (IsListProcessing(selDoc))
                {
                    DialogOperationProgress(ds);
                    return false;
                }
                return true;
            }

            bool IsListProcessing(IChemicalList c)
            {
                // Recursive: a list counts as busy if it or any descendant has a running task. For
                // example, an idle list with one busy grandchild returns true.
                return c.IsTaskRunning || c.ChildLists.Any(IsListProcessing);
            }
            #endregion
        }

        public event EventHandler CanExecuteChanged;
        public ApartmentCommand(ICommand command, CommandApartment apartment)
        {
            _command = command;
            _commandApartment = apartment;
            // Forwards the inner command's CanExecuteChanged as this wrapper's own event, so bound
            // controls query CanExecute again.
            if (_command != null)
                _command.CanExecuteChanged += CommandChanged;
        }
    }
}
