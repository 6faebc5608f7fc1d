/*
 * Holds the selected tree item as the single piece of selection state and keeps a
 * DocumentTreeSynchronizer that owns the Documents collection bound by the view. The
 * SelectedTreeItem setter updates the shell title and publishes document-changed and list-changed
 * events through the event aggregator. ActivateChemicalList events, the synchronizer's callback
 * and the typed SelectedDocument and SelectedChemicalList setters all route through that setter.
 * Shell and ClientService arrive by property import, so the option getters handed to the
 * synchronizer read them lazily.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;

using Prism.Events;
using Prism.Mvvm;
using System.Windows;

using Toolbox.Client.Declarations;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Events;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.Input.Views.DocumentTreeView.Models;

namespace Toolbox.Modules.Input.Views.DocumentTreeView
{
    [Export]
    public class DocumentTreeViewModel : BindableBase
    {

        #region Fields

        private DocumentTreeSynchronizer documentSynchronizer = null;
        private readonly IEventAggregator eventAggregator;
        private object treeItemSelected = null;
        #endregion Fields


        #region Constructor

        [ImportingConstructor]
        public DocumentTreeViewModel(
                IEventAggregator eventAggregator, IToolboxClientService clientService)
        {
            this.eventAggregator = eventAggregator;
            // Any ActivateChemicalList publication changes the tree selection through
            // SetAsActiveChemicalList.
            this.eventAggregator.GetEvent<ActivateChemicalList>().Subscribe(this.SetAsActiveChemicalList);

            // Option getters are lambdas because ClientService is a property import that MEF sets
            // only after this constructor has run.
            this.documentSynchronizer = new DocumentTreeSynchronizer(
                eventAggregator,
                this.SetAsActiveChemicalList,
                this.GetSelectedItem,
                () => this.ClientService.Client.ClientOptions.FormatOptions,
                () => this.ClientService.Client.ClientOptions.GeneralOptions.ListFormattingOptions);
        }

        private void SetAsActiveChemicalList(object obj)
        {
            // sometimes argument is of IChemicalList derivative but not the current view's tree's item model;
            // i.e. asru IUCLID search where tree item is customized with addition information 
            // the following line resolves this issue.
            if (obj is IChemicalList list)
                obj = this.documentSynchronizer.GetListModelFromId(list.Id);

            // The assignment is marshalled onto the UI thread because the setter raises
            // PropertyChanged for the bound tree and publishes events.
            Application.Current.Dispatcher.Invoke(() =>
            {
                this.SelectedTreeItem = obj;
            });
        }

        public object SelectedTreeItem
        {
            get => this.treeItemSelected;
            set
            {
                // can happen when in the view to this view model no argument is passed to the 
                // event ActivateChemicalList
                if (this.treeItemSelected == value)
                    return;

                switch (value)
                {   // document selected 
                    case DocumentModel document:
                        {
                            this.treeItemSelected = value;
                            var doc = document.Document;

                            // The title note is "[Caption]" for a document, or an empty string
                            // when the model wraps no document.
                            this.Shell.SetTitleNote($"{(doc != null ? $"[{doc.Caption}]" : "")}");
                            this.eventAggregator.GetEvent<DocumentTreeSelectedDocumentChangedEvent>().Publish(doc);
                            // Selecting a document clears any list selection by publishing null
                            // for the list.
                            this.eventAggregator.GetEvent<DocumentTreeSelectedChemicalListChangedEvent>().Publish(null);
                        }
                        break;
                    // chemical list selected
                    case ChemicalListModel list:
                        {
                            // too hacky right now
                            if (!list.List.Document.ListSelectionEnabled)
                                return;

                            // Lists whose document disables list selection return above without
                            // changing the selection or raising PropertyChanged. Here the list
                            // event is published first, then its parent document's event.
                            this.treeItemSelected = value;
                            this.eventAggregator.GetEvent<DocumentTreeSelectedChemicalListChangedEvent>().Publish(list.List);

                            var parentDocument = list.ParentDocument;
                            if (parentDocument is not null)
                            {
                                this.Shell.SetTitleNote($"[{parentDocument.Caption}]");
                                this.eventAggregator.GetEvent<DocumentTreeSelectedDocumentChangedEvent>().Publish(parentDocument.Document);
                            }
                        }
                        break;
                    // nothing really
                    case null:
                        {
                            this.treeItemSelected = null;
                            this.eventAggregator.GetEvent<DocumentTreeSelectedDocumentChangedEvent>().Publish(null);
                            this.eventAggregator.GetEvent<DocumentTreeSelectedChemicalListChangedEvent>().Publish(null);
                        }
                        break;
                    // Objects of any other type leave the selection and events untouched, but
                    // PropertyChanged is still raised below.
                    default:
                        break;
                }
                this.RaisePropertyChanged(nameof(this.SelectedTreeItem));
            }
        }

        public IDocument SelectedDocument
        {
            get
            {

                IDocument result = null;
                Application.Current.Dispatcher.Invoke(() =>
                {
                    switch (this.SelectedTreeItem)
                    {
                        case DocumentModel document:
                            {
                                result = document.Document;
                            }
                            break;
                        // When a list is selected, the selected document is the list's parent
                        // document, or null if it has none.
                        case ChemicalListModel list:
                            {
                                DocumentModel document = list.ParentDocument;
                                result = document?.Document;
                            }
                            break;
                        default:
                            break;
                    }
                });
                return result;
            }
            set
            {
                // Looks up the first DocumentModel wrapping the given document; an unknown
                // document yields null, which clears the selection and publishes null for both
                // events.
                this.SelectedTreeItem = value != null ?
                         this.documentSynchronizer.Documents.FirstOrDefault(x => x.Document == value) : null;
            }
        }

        public IChemicalList SelectedChemicalList
        {
            get
            {
                IChemicalList result = null;
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // evaluate currently selected tree item as a list model
                    if (this.SelectedTreeItem is ChemicalListModel model)
                    {
                        // selected tree item is not a list model, but a document
                        result = this.SelectedTreeItem is DocumentModel ? null : model.List;
                    }
                });
                return result;
            }
            set
            {
                // query the synchronizer for the list model looked for
                this.SelectedTreeItem = value != null ?
                    this.documentSynchronizer.GetListModelFromId(value.Id) : null;
            }
        }

        /// <summary>
        /// Exposes the synchronizer's own collection instance, so the view binds to the same items
        /// the synchronizer updates.
        /// </summary>
        public ObservableCollection<DocumentModel> Documents => this.documentSynchronizer.Documents;

        #endregion Constructor

        #region Methods

        /// <inheritdoc cref="DocumentTreeSynchronizer.SynchronizeListAppearance(IChemicalList)"/>
        internal void SynchronizeListAppearance(IChemicalList list) => this.documentSynchronizer.UpdateListState(list);

        #endregion

        #region Import/Export

        [Import]
        public IShell Shell { get; set; }

        [Import]
        public IToolboxClientService ClientService { get; set; }

        #endregion

        /// <summary>
        /// Handed to the synchronizer so it can read the current selection on demand.
        /// </summary>
        private object GetSelectedItem() => this.SelectedTreeItem;
    }
}
