/*
 * Mirrors the client's open documents and their nested chemical lists as a tree of
 * ChemicalListModel nodes rooted in Documents. Two event-aggregator events drive the tree:
 * document collection changes add, remove or reset roots, and list state changes add, remove,
 * reselect or refresh single nodes. Every non-document node is registered in an id map through
 * AddIdMapping. Registering a node immediately recomputes its caption prefix, statistics tooltip
 * and gap-filling highlight via UpdateListState and UpdateListModel. Selection in the view is
 * changed only through the injected select and get-selected delegates, and both may be null.
 */
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.Session;
using Prism.Events;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.Client.Declarations.Events;
using Toolbox.General;
using Toolbox.Infrastructure.Events;
using Toolbox.Modules.Input.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Media;

namespace Toolbox.Modules.Input.Views.DocumentTreeView.Models
{
    public class DocumentTreeSynchronizer
    {
        #region fields
        /// <summary>
        /// Holds every non-document list model, keyed by list id. Document roots are never added,
        /// because model constructors map only children and OnDocumentCollectionAdded never maps
        /// the root. Lookups for a document id therefore return null.
        /// </summary>
        private readonly Dictionary<int, ChemicalListModel> ListIdToListModel;

        /// <summary>
        /// Delegates that set and read the view's selected tree item. Each use checks them for null
        /// first.
        /// </summary>
        private readonly Action<object> m_pfSelectItem;
        private readonly Func<object> m_pfGetSelectedItem;

        /// <summary>
        /// These are called on every model update, so the current format settings apply each time.
        /// </summary>
        private readonly Func<ToolboxFormatOptions> m_getFormatOptions;
        private readonly Func<ListFormattingOptions> m_getListFormattingOptions;

        /// <summary>
        /// Highlight brush for lists whose gap-filling state has an accepted prediction.
        /// </summary>
        private static readonly Brush BACKGROUND = Brushes.DimGray;
        #endregion // fields

        #region properties
        /// <summary>
        /// List of checked <see cref="DocumentModel"/>(s)
        /// </summary>
        public ObservableCollection<DocumentModel> Documents { get; private set; }
        #endregion // properties

        #region public methods

        public ChemicalListModel GetListModelFromId(int id)
        {
            // TryGetValue leaves listModel null for unknown ids, including document ids.
            this.ListIdToListModel.TryGetValue(id, out var listModel);
            return listModel;
        }

        public DocumentTreeSynchronizer(IEventAggregator eventAggregator, Action<object> pfSelectItem, Func<object> pfGetSelectedItem,
            Func<ToolboxFormatOptions> getFormatOptions, Func<ListFormattingOptions> getListFormattingOptions)
        {
            m_pfSelectItem = pfSelectItem;
            m_pfGetSelectedItem = pfGetSelectedItem;

            this.m_getFormatOptions = getFormatOptions;
            this.m_getListFormattingOptions = getListFormattingOptions;

            this.ListIdToListModel = new Dictionary<int, ChemicalListModel>();
            this.Documents = new ObservableCollection<DocumentModel>();

            eventAggregator.GetEvent<ToolboxClientListChangedEvent>().Subscribe(this.HandleListStateChanged);
            eventAggregator.GetEvent<ToolboxClientDocumentCollectionChangedEvent>().Subscribe(this.HandleDocumentCollectionChanged);
        }

        /// <summary>
        /// Updates handled external changes; this is needed for gap filling since no
        /// events itself are raised
        /// </summary>
        /// <param name="changedList">list to be updated; null updates all known lists</param>
        internal void UpdateListState(IChemicalList changedList = null)
        {
            // A specific list refreshes only itself. With null, all mapped lists are collected
            // into a new list. Documents are not in the map, so they are never refreshed here, and
            // lists that are not mapped are skipped in the loop below.
            List<IChemicalList> lists = new List<IChemicalList>();

            if (changedList is not null)
                lists.Add(changedList);
            else
            {
                lists = this.ListIdToListModel.Values.Select(x => x.List).ToList();
            }

            // loop all these lists
            foreach (var list in lists)
            {
                // Get the matching list model
                if (this.ListIdToListModel.TryGetValue(list.Id, out var listModel))
                {
                    // keep the list model and statistics in sync with the list
                    listModel.IsExpanded = list.IsExpanded;

                    // check if this is a gap filling list and if the state was accepted
                    bool isGapFillingStateAccepted = list is IGapFillingStateList gapList
                          && gapList.StateInformation is not null && gapList.StateInformation.HasAcceptedPrediction;

                    // update captions and statistics
                    this.UpdateListModel(listModel, isGapFillingStateAccepted);
                }
            }
        }

        /// <summary>
        /// Updates captions, statistics and highlighting
        /// </summary>
        /// <param name="listModel"></param>
        private void UpdateListModel(ChemicalListModel listModel, bool isGapFillingStateAccepted)
        {
            // Example: caption "Set A", prefix "12", two statistics lines s1 and s2, and an
            // accepted state. The caption becomes "[12] Set A". The tooltip lines become s1, s2,
            // blank, the highlight note, blank, "[12] Set A".
            List<string> nodeInfo = new List<string>();
            string caption = listModel.List.Caption;

            // Without statistics there is no prefix, and the tooltip holds only the caption.
            if (listModel.List.Statistics != null)
            {
                var formatOptions = this.m_getFormatOptions();
                var listFormattingOptions = this.m_getListFormattingOptions();
                var prefix = listFormattingOptions.StatisticsPrefix(listModel.List.Statistics, formatOptions);

                // A blank or whitespace-only prefix leaves the caption unchanged.
                if (!string.IsNullOrWhiteSpace(prefix))
                    caption = "[" + prefix + "] " + caption;

                nodeInfo.AddRange(listModel.List.Statistics.GetFullStatisticInfo(listFormattingOptions,formatOptions.CurrentUiCulture));
            }

            // When the list itself later raises a Caption or GapStateCaption change,
            // ChemicalListModel resets Caption to the raw or gap-state caption. The prefix then
            // stays missing until the next UpdateListState for that list.
            listModel.Caption = caption;

            if (isGapFillingStateAccepted)
            {
                listModel.Background = BACKGROUND;
                // Blank separator lines are added only when lines come before them.
                if (nodeInfo.Any()) nodeInfo.Add(string.Empty);
                nodeInfo.Add(Properties.Lang.ResourceManager.Translate("Tooltip.HighlightedList"));
            }
            else
                listModel.Background = Brushes.Transparent;

            if (nodeInfo.Any()) nodeInfo.Add(string.Empty);
            nodeInfo.Add(caption);

            listModel.ToolTip = nodeInfo.Count == 0 ? null : string.Join("\n", nodeInfo);
        }

        private void OnListInformationChanged(ListStateChangedEventArgs info)
        {
            // Operations other than these four are ignored.
            switch (info.Operation)
            {
                case ListOperation.Add:
                    // OnListAdded already refreshes each new model through AddIdMapping. This call
                    // refreshes the added list once more.
                    this.OnListAdded(info);
                    // Update List State; needed for gap filling
                    this.UpdateListState(info.ChemicalList);
                    break;

                case ListOperation.Remove:
                    this.OnListRemoved(info);
                    break;
                    
                case ListOperation.Modified:
                    this.OnListModified(info);
                    break;

                case ListOperation.Update:
                    // Update List State; needed for gap filling
                    this.UpdateListState(info.ChemicalList);
                    break;
            }
        }

        /// <summary>
        /// Reacts modifications by suppressing the selectidx (e.g., dialog opened
        /// while history activ
        /// </summary>
        private void OnListModified(ListStateChangedEventArgs e)
        {
            // Reselection needs both delegates. If either is missing, nothing happens.
            if (m_pfGetSelectedItem != null && m_pfSelectItem != null)
            {
                var selectedModel = m_pfGetSelectedItem() as ChemicalListModel;
                if (selectedModel is not null)
                {
                    var parentList = selectedModel.List;
                    // If the selected node is the modified list or one of its descendants,
                    // selection moves to the modified list's parent model. For a top-level list
                    // that parent is the DocumentModel root.
                    if (parentList == e.ChemicalList || (parentList is not null && parentList.IsChildOf(e.ChemicalList)))
                    {
                        var parentModel = this.GetParentFromId(e.ChemicalList);
                        this.m_pfSelectItem(parentModel);
                    }
                }
            }
        }

        private ChemicalListModel GetParentFromId(IChemicalList chemicalList)
        {
            // Returns null for a null list, an unmapped id or a document, since documents are not
            // mapped.
            if (chemicalList != null)
                return this.GetListModelFromId(chemicalList.Id)?.Parent;

            return null;
        }

        private void OnListRemoved(ListStateChangedEventArgs e)
        {
            // The parent is looked up before the mapping is removed; afterwards the id would no
            // longer resolve.
            var model = this.GetParentFromId(e.ChemicalList);
            var removedChild = this.GetListModelFromId(e.ChemicalList.Id);
            if (removedChild != null)
            {
                model.Children.Remove(removedChild);
                // Unmaps the removed list and, recursively, all of its descendants.
                this.RemoveIdMapping(e.ChemicalList);
            }
        }

        private void OnListAdded(ListStateChangedEventArgs e)
        {
            var childList = e.ChemicalList;

            // determine document
            var parentModel = this.GetListModelFromId(childList.Parent.Id) ?? this.Documents.FirstOrDefault(x => x.Id == childList.Parent.Id);

            // The constructor builds the whole subtree and registers each descendant through
            // AddIdMapping. Each descendant is refreshed as it is registered.
            var newModel = new ChemicalListModel(childList, parentModel, this.AddIdMapping);
            // With two or more direct children, each child's IsSelected is set false, which writes
            // through to the underlying list. A single child keeps its selection.
            if (newModel.Children.Count > 1)
                foreach (var model in newModel.Children)
                    model.IsSelected = false;
            parentModel.Children.Add(newModel);
            // The new model is mapped after it is attached, so its refresh sees it in place.
            this.AddIdMapping(newModel);
        }

        private void HandleDocumentCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            // Move and Replace actions are ignored.
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    this.OnDocumentCollectionAdded(args);
                    break;

                case NotifyCollectionChangedAction.Remove:
                    this.OnDocumentCollectionRemove(args);
                    break;

                case NotifyCollectionChangedAction.Reset:
                    this.OnDocumentCollectionReset();
                    break;
            }
        }

        private void OnDocumentCollectionAdded(NotifyCollectionChangedEventArgs args)
        {
            // Only the last added document is selected. For example, adding two documents selects
            // the second.
            for (int i = 0; i < args.NewItems.Count; i++)
            {
                // Maps all descendant lists, but not the document itself.
                var model = new DocumentModel(args.NewItems[i] as IDocument, this.AddIdMapping);
                this.Documents.Add(model);

                // Select last document when something was added
                if (m_pfSelectItem != null && i == (args.NewItems.Count - 1))
                    this.m_pfSelectItem(model);
            }
        }

        private void OnDocumentCollectionRemove(NotifyCollectionChangedEventArgs args)
        {
            // Roots are matched by document id. Ids not present in Documents are skipped.
            foreach (var doc in args.OldItems)
            {
                var model = this.Documents.FirstOrDefault(x => x.Id == ((IDocument)doc).Id);
                if (model != null)
                {
                    this.Documents.Remove(model);
                    this.RemoveIdMapping(model.Document);
                }
            }

            if (m_pfSelectItem != null)
            {
                // After removal, selects the last remaining document, or null when none are left.
                var lastItem = this.Documents.LastOrDefault();
                this.m_pfSelectItem(lastItem);
            }
        }

        private void OnDocumentCollectionReset()
        {
            // Reset empties both the map and the roots and clears the selection when a select
            // delegate is set.
            this.ListIdToListModel.Clear();
            this.Documents.Clear();
            this.m_pfSelectItem?.Invoke(null);
        }

        #endregion

        #region private methods
        /// <summary>
        /// Used as the map callback for model constructors. A duplicate id overwrites the earlier
        /// entry, and a null model or list is ignored. The model is refreshed as soon as it is
        /// mapped.
        /// </summary>
        private void AddIdMapping(ChemicalListModel model)
        {
            if (model?.List != null)
            {
                this.ListIdToListModel[model.List.Id] = model;
                this.UpdateListState(model.List);
            }            
        }

        private void RemoveIdMapping(IChemicalList chemicalList)
        {
            // Documents are skipped because they are never mapped. The recursion walks the list
            // objects' ChildLists, not the models.
            if (!IsDocument(chemicalList))
                this.ListIdToListModel.Remove(chemicalList.Id);

            foreach (var list in chemicalList.ChildLists)
                this.RemoveIdMapping(list);
        }

        private void HandleListStateChanged(ListStateChangedEventArgs stateInfo)
        {
            // Events without a list are dropped, so later handlers can dereference ChemicalList.
            if (stateInfo.ChemicalList == null)
                return;
            
            this.OnListInformationChanged(stateInfo);
        }

        private bool IsDocument(IChemicalList chemicalList)
        {
            return chemicalList is IDocument;
        }

        #endregion
    }
}
