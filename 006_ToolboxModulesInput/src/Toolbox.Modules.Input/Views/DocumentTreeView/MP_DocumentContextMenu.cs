/*
 * Supplies the context-menu entries for a document in the document tree. Two providers are
 * exported through MEF: one adds a separator and three close commands, and the other adds a rename
 * command. A new instance is created for each use, and its services are filled in by import. Every
 * command reads Context when it runs or is queried, so Context must be set first. Each enabled
 * check first requires that no control flow is active and that the affected documents have no
 * running task. The close commands then go to the input module controller, and rename goes to a
 * session action on the client.
 */
using RENDALOR.Controls;
using Toolbox.Client.Declarations;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.Input.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Localization;
using RENDALOR.UI.WPF.Tools.Commands;
using System.Windows.Controls;

namespace Toolbox.Modules.Input.Views.DocumentTreeView
{
    [Export(typeof(IMenuItemsProvider<IDocument>))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MP_DOC_Close : IMenuItemsProvider<IDocument>
    {
        [Import]
        public InputModuleController InputModuleControler
        {get;set;}

        [Import]
        public IToolboxClientService ClientService
        {get;set;}

        [Import]
        public IDialogService DialogService
        {get;set;}

        [Import]
        public IToolboxControlFlowService ControlFlowService
        {get;set;}

        public IDocument Context
        {get;set;}

        public int Order
        {
            get { return 7; }
        }

        /// <summary>
        /// A fresh list and fresh commands are built on each read, so every command's checks use
        /// the document set in Context at that time.
        /// </summary>
        public IEnumerable<object> MenuItems
        {
            get 
            {
                List<object> items = new List<object>();
                // The separator opens the list so the close entries form their own group.
                items.Add(new Separator());

                items.Add(new MenuItem()
                {
                    Header = RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "MenuItem.Close"),
                    Command = new ActionCommand(()=>CloseDocumentItem(), ()=>CanCloseDocumentItem())
                });

                items.Add(new MenuItem()
                {
                    Header = RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "MenuItem.CloseAll"),
                    Command = new ActionCommand(()=>CloseAll(), ()=>CanCloseAll())
                });

                items.Add(new MenuItem()
                {
                    Header = RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "MenuItem.CloseAllButThis"),
                    Command = new ActionCommand(()=>CloseAllButThis(), ()=>CanCloseByPassingContext())
                });

                return items;
            }
        }


        /// <summary>
        /// async void lets the Action-based command start the awaitable close without blocking the
        /// menu.
        /// </summary>
        private async void CloseDocumentItem()
        {
            await CloseItem();
        }

        private bool CanCloseDocumentItem()
        {
            // Any active control flow disables closing, whatever the state of the document.
            if (ControlFlowService.CurrentControlFlow != ToolboxControlFlow.None) return false;

            //if, the analyzed list is busy, disable close function
            return (!Context.IsTaskRunning);
        }

        private async Task CloseItem()
        {
            await InputModuleControler.CloseDocumentAsync(Context);
        }

        private async void CloseAll()
        {
            await CloseAllAsync();
        }

        private bool CanCloseAll()
        {
            if (ControlFlowService.CurrentControlFlow != ToolboxControlFlow.None) return false;

            var documents = ClientService.Client.Documents;
            // Close All needs at least two documents and none of them busy. With a single idle
            // document (Count 1) it returns false.
            if(documents.Count > 1)
            {
                return (!documents.Any(x=>x.IsTaskRunning));
            }
            return false;
        }


        private async Task CloseAllAsync()
        {
            // The only difference from CloseAllButThisAsync is this argument: null here, Context
            // there.
            await InputModuleControler.CloseAllDocumentsAsync(null);
        }

        private async void CloseAllButThis()
        {
            await CloseAllButThisAsync();
        }

        private bool CanCloseByPassingContext()
        {
            if (ControlFlowService.CurrentControlFlow != ToolboxControlFlow.None) return false;

            var documents = ClientService.Client.Documents;
            // As with Close All, one document alone leaves this command disabled.
            if (documents.Count > 1)
            {
                // Context itself may be busy; only the other documents must be idle. For example,
                // with three documents where only Context is running, this returns true.
                return (!documents.Any(x => ((x != Context) && x.IsTaskRunning)));
            }
            return false;
        }

        private async Task CloseAllButThisAsync()
        {
            await InputModuleControler.CloseAllDocumentsAsync(Context);
        }
    }

    [Export(typeof(IMenuItemsProvider<IDocument>))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MP_DOC_Rename : IMenuItemsProvider<IDocument>
    {
        [Import]
        public IToolboxClientService ClientService
        { get; set; }

        [Import]
        public IDialogService DialogService
        { get; set; }

        [Import]
        public IToolboxControlFlowService ControlFlowService
        { get; set; }


        public IDocument Context
        { get; set; }

        public int Order
        {
            get { return 6; }
        }

        public IEnumerable<object> MenuItems
        {
            get 
            {
                List<object> items = new List<object>();

                items.Add(new MenuItem()
                {
                    Header = RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "MenuItem.RenameHeader"),
                    Command = new ActionCommand(() => RenameByDialog(), () => CanRenameByDialog())
                });

                return items; 
            }
        }

        private void RenameByDialog()
        {
            // The seed value is overwritten by the out parameter; the dialog is shown the current
            // caption as its default.
            string _name = Context.Caption;

            // If the dialog returns false, nothing is renamed and no session action is sent.
            if (DialogService.RequestInput<string>(RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "Dialog.RenameDocument"), RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager,"Name"), Context.Caption, out _name) == false) return;

            //parameter for renaming of the chemical list
            RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList.SessionRenameListParameters _param =
                new RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList.SessionRenameListParameters(-1, Context.Id, _name);

            // The parameters carry -1, the document Id and the entered name. The call is not
            // awaited, so the command returns once the action is issued, and the client handles
            // completion and the result.
            ClientService.Client.ExecuteSessionActionAsync<
                RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList.SessionRenameListParameters,
                RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList.SessionRenameListResult>(RENDALOR.Localization.ResourceManagerExtensions.Translate(Lang.ResourceManager, "Dialog.RenameDocument"), Context, Context, _param, true);
        }

        private bool CanRenameByDialog()
        {
            if (ControlFlowService.CurrentControlFlow != ToolboxControlFlow.None) return false;

            // Renaming is blocked while the document has a running task, the same rule that
            // disables closing it.
            return !Context.IsTaskRunning;
        }
    }
}
