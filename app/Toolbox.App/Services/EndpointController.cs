/*
 * Keeps three selection models, over the client's databases, metabolite databases and inventories,
 * and answers the selection queries over them in that fixed order. GetSelectedDatabases is the
 * exception and reads the databases model alone. SetCurrentDataSources and the push/pop pair match
 * items by name across all three models, so a name that occurs in two categories is selected or
 * cleared in both. A pop must follow a push, because Stack.Pop throws InvalidOperationException
 * when nothing was saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Prism.Commands;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.TTSC;
using Toolbox.UI.WPF.Controls.TwoTierSelection.Model;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The data sources that data are gathered from: the session's databases, metabolite databases and inventories, each
    /// selected at first. The program has no Endpoint tab, so its commands (gather, import, export, delete) are not offered.
    /// </summary>
    [Export(typeof(IEndpointController))]
    public class EndpointController : IEndpointController
    {
        /// <summary>
        /// Saved selections, one snapshot list of selected items per push, restored in last-in
        /// first-out order so that nested push/pop pairs unwind correctly.
        /// </summary>
        private readonly Stack<List<ITwoTierSelectionItem>> _pushedSources = new Stack<List<ITwoTierSelectionItem>>();

        [ImportingConstructor]
        public EndpointController(IToolboxClientService clientService)
        {
            // The client is read inside the function and not at construction, so building the
            // controller does not touch the client's lists.
            DatabasesModel = Sources("Databases", () => clientService.Client.Databases);
            MetaboliteDatabasesModel = Sources("Metabolite databases", () => clientService.Client.MetaboliteDatabases);
            InventoriesModel = Sources("Inventories", () => clientService.Client.Inventories);
        }

        public ITwoTierSelection DatabasesModel { get; }

        public ITwoTierSelection MetaboliteDatabasesModel { get; }

        public ITwoTierSelection InventoriesModel { get; }

        /// <summary>
        /// Recomputed on every read, so it reflects the models' current state.
        /// </summary>
        public bool HasAnySelectedSources => IsAnySourceSelected();

        public DelegateCommand GatherDataCommand => throw NotOffered();

        public DelegateCommand IUCLID6ExportCommand => throw NotOffered();

        public ActionCommand ImportCommand { get => throw NotOffered(); set => throw NotOffered(); }

        public ActionCommand ImportFromIUCLIDCommand { get => throw NotOffered(); set => throw NotOffered(); }

        public DelegateCommand DeleteDatabase => throw NotOffered();

        public DelegateCommand DeleteInvenotory => throw NotOffered();

        /// <summary>
        /// True as soon as one model has one selected item, and false only when all three models
        /// have none.
        /// </summary>
        public bool IsAnySourceSelected() => AllModels.Any(m => m.GetSelectedItems().Count > 0);

        public List<string> GetSelectedDatabases() => DatabasesModel.GetSelectedItems().Select(i => i.Name).ToList();

        /// <summary>
        /// Names are gathered in the order databases, metabolite databases, inventories, and a name
        /// selected in two models appears twice.
        /// </summary>
        public List<string> GetSelectedDatabasesEx() => AllModels.SelectMany(m => m.GetSelectedItems()).Select(i => i.Name).ToList();

        /// <summary>
        /// Selects the sources named, and only them.
        /// </summary>
        public bool SetCurrentDataSources(IEnumerable<(string sourceId, string sourceType)> dataSources, Window confirmOperationDlg = null)
        {
            // Matching uses each source's id, compared with the items' names.
            var names = new HashSet<string>(dataSources.Select(s => s.sourceId));
            foreach (var item in AllModels.SelectMany(m => m.GetItems()))
            {
                // Every item is assigned, so any item that is not named gets cleared; for example,
                // with names {A} and items A and B, A is selected and B is cleared.
                item.IsSelected = names.Contains(item.Name);
            }

            // Always reports success.
            return true;
        }

        /// <summary>
        /// Keeps the selection, to be put back by <see cref="PopSelectedDataSources"/>.
        /// </summary>
        public void PushSelectedDataSources() => _pushedSources.Push(AllModels.SelectMany(m => m.GetSelectedItems()).ToList());

        public void PopSelectedDataSources()
        {
            // Throws when there was no matching push.
            var selected = _pushedSources.Pop();
            foreach (var item in AllModels.SelectMany(m => m.GetItems()))
            {
                // Items are restored by name and not by identity, so an item rebuilt since the
                // push is still reselected if its name is unchanged.
                item.IsSelected = selected.Any(s => s.Name == item.Name);
            }
        }

        /// <summary>
        /// A new array on each access, always in the same order, which is the order the selection
        /// queries return.
        /// </summary>
        private IEnumerable<ITwoTierSelection> AllModels => new[] { DatabasesModel, MetaboliteDatabasesModel, InventoriesModel };

        private static ITwoTierSelection Sources(string category, Func<IEnumerable<RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata.DatabaseToolboxObjectInfo>> sources)
        {
            // Each source becomes an item that carries its category, its caption and the source
            // object itself.
            return new TwoTierSelectionModel(() => sources().Select(s => new TwoTierSelectionExtendedItem(category, s.Caption, s, true)).ToList(), true);
        }

        /// <summary>
        /// A new exception is made for each throw from the command properties.
        /// </summary>
        private static NotSupportedException NotOffered() => new NotSupportedException("The program has no Endpoint tab.");
    }
}
