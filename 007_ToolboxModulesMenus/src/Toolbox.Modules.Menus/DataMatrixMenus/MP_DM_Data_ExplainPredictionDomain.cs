/*
 * Two MEF-exported context-menu providers for a data matrix cell, both reading the cell's chemical
 * and result producer from the Context property. The first offers one "explain prediction domain"
 * item. It is enabled only when the producer yields prediction data points whose domain id matches
 * known domain or model metadata. On click it gathers those points again, lets the user pick one
 * when several exist, then shows the domain object and/or passes the model to the explainer
 * service. The second yields at most one search item, trying chemical names first, then CAS, then
 * species.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.Results;
using Prism.Commands;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.Client.Declarations.Interfaces;
using Toolbox.Client.Declarations.Results;
using Toolbox.Client.Declarations.Services;
using Toolbox.General;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.EndpointTree.SubstanceId;
using Toolbox.General.Objects;
using Toolbox.General.Substance;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Extensibility;
using Toolbox.Infrastructure.Generic;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.DataMatrix;
using Toolbox.Shared;

using IMenuItemsProvider = Toolbox.Infrastructure.IMenuItemsProvider<Toolbox.Infrastructure.MenuContexts.DM_DataCellContext>;
using IResultFormatter = RENDALOR.Toolbox.CS.Declarations.Results.IResultFormatter;
using PredictionModelMetaData = RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata.QsarToolboxObjectInfo;
using PredictionDomainMetaData = Toolbox.Shared.ToolboxObjectsMetadata.DomainToolboxObjectInfo;
using ToolboxDataPointResult = RENDALOR.Toolbox.CS.Declarations.Results.ToolboxDataPointResult;

namespace Toolbox.Modules.Menus.DataMatrixMenus
{
    /// <summary>
    /// The shared creation policy gives one instance per container, so Context holds whichever cell
    /// context was last assigned to it.
    /// </summary>
    [Export(typeof(IMenuItemsProvider))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MP_DM_Data_ExplainPredictionDomain : IMenuItemsProvider
    {
        #region Properties

        public DM_DataCellContext Context { get; set; }

        public int Order => 61;

        [Import] public IToolboxClientService ClientService { get; set; }

        [Import] public IDialogService DialogService { get; set; }

        [Import] public ICurrentUIStateService UiStateService { get; set; }

        [Import] public IObjectViewService ObjectViewService { get; set; }

        [Import] public IToolboxExplainerService ExplainerService { get; set; }

        /// <summary>
        /// Pairs one prediction data point with the domain and model metadata found for its domain
        /// id; either metadata may be null, but GetPredictionDomains only builds one when at least
        /// one of them was found.
        /// </summary>
        private class DomainResult
        {
            public readonly ToolboxDataPointResult DataPointResult;
            public readonly IToolboxPredictionData PredictionData;
            public readonly PredictionDomainMetaData DomainMetaData;
            public readonly PredictionModelMetaData ModelMetaData;

            public DomainResult(ToolboxDataPointResult dataPointResult, IToolboxPredictionData predictionData, PredictionDomainMetaData domainMetaData, PredictionModelMetaData modelMetaData)
            {
                DataPointResult = dataPointResult;
                PredictionData = predictionData;
                DomainMetaData = domainMetaData;
                ModelMetaData = modelMetaData;
            }
        }

        /// <summary>
        /// List entry for the selection dialog, whose displayed text comes from ToString; the data
        /// point's formatted text gets the model caption appended, e.g. "text (Caption)", when the
        /// caption is non-empty.
        /// </summary>
        private class DomainResultSelection
        {
            private readonly string _menuItemText;
            public readonly DomainResult Domain;

            public DomainResultSelection(DomainResult domain, ITypedChemical substance, ITreeNode tree,
                IResultFormatter rf)
            {
                Domain = domain;
                // The text is computed once here, so later changes to the formatter or state do
                // not alter the entry.
                _menuItemText = domain.DataPointResult.GetText(substance, tree, rf);

                if (!string.IsNullOrEmpty(domain.ModelMetaData?.Caption))
                {
                    _menuItemText += " (" + domain.ModelMetaData.Caption + ")";
                }
            }

            public override string ToString()
            {
                return _menuItemText;
            }
        }

        #endregion

        public IEnumerable<object> MenuItems
        {
            get
            {
                var items = new List<object>();
                // Prism asks CanExplainDomain whether the command may run, and that re-reads the
                // producer's results through GetPredictionDomains.
                var menuItem = new MenuItem
                {
                    Header = ResourceManagerExtensions.Translate(Properties.Lang.ResourceManager, "MenuItem.ExplainPredictionDomain"),
                    Command = new DelegateCommand(ExplainDomain, CanExplainDomain),
                    Icon = MenuItemsIconProvider.GetMenuItemIcon("Explain")
                };
                items.Add(menuItem);
                return items;
            }
        }

        /// <summary>
        /// Rebuilds the domain list instead of reusing the one from CanExplainDomain, and takes the
        /// chemical and producer from the current UI state rather than from Context.
        /// </summary>
        private async Task LoadAndShowDomain()
        {
            var domains = GetPredictionDomains();

            if (domains.Any())
            {
                var state = UiStateService.GetCurrentState();
                var domain = domains.First();
                var formatter = ClientService.Client.GetResultFormatter(null, true, int.MaxValue, true);

                // With exactly one candidate it is used directly and no dialog appears.
                if (domains.Count > 1)
                {
                    var items = domains.Select(r => new DomainResultSelection(r, state.Chemical, state.ResultProducer, formatter)).Cast<object>().ToList();
                    var selected = items.First();
                    // Cancelling the dialog or ending with no selection returns without displaying
                    // anything.
                    if (!DialogService.SelectOne(ResourceManagerExtensions.Translate(Properties.Lang.ResourceManager, "SelectPrediction"), "SingleSelection_List", items, ref selected) || selected == null)
                    {
                        return;
                    }
                    domain = ((DomainResultSelection)selected).Domain;
                }

                // Both displays can happen for one choice: the domain object is shown first, then
                // the model explanation, each awaited in turn.
                if (domain?.DomainMetaData != null) await ObjectViewService.DisplayObject(domain.DomainMetaData, state);
                if (domain?.ModelMetaData != null)
                {
                    var explainResult = new ExplainResult(state, null, domain.ModelMetaData, null);
                    await ExplainerService.DisplayDomain(domain.ModelMetaData, explainResult, domain.ModelMetaData.ClientDomainExplainer);
                }
            }
        }

        private bool CanExplainDomain()
        {
            // The null check runs first because GetPredictionDomains dereferences ResultProducer
            // without checking it.
            return Context.ResultProducer != null && GetPredictionDomains().Any();
        }

        private List<DomainResult> GetPredictionDomains()
        {
            var domains = new List<DomainResult>();
            // If the producer returns something other than a ToolboxResultBucket, the cast yields
            // null and an empty list is returned.
            var results = Context.ResultProducer.GetResults(Context.Chemical, true) as ToolboxResultBucket;
            if (results != null)
            {
                // The bucket is used as the list by default; when it carries formatted results,
                // their underlying results replace it, so each formatted entry is examined once.
                var individualResults = (IReadOnlyList<ToolboxResult>)results;
                if (results.FormattedResults != null && results.FormattedResults.Any())
                {
                    individualResults = results.FormattedResults.Select(r => r.ToolboxResult).ToList();
                }

                foreach (var result in individualResults)
                {
                    // Only data points flagged as predictions whose Data implements
                    // IToolboxPredictionData are considered; measured values are skipped.
                    if (result is ToolboxDataPointResult { IsPrediction: true } dataPoint && dataPoint.Data is IToolboxPredictionData predictionData)
                    {
                        if (predictionData.DomainId != null)
                        {
                            // An empty guid is treated as "no domain" and skipped.
                            if (!predictionData.DomainId.Guid.Equals(Guid.Empty))
                            {
                                // The same guid is looked up in both the domain list and the QSAR
                                // model list, so one prediction can resolve to either or both.
                                var domainMetadata = ClientService.Client.Domains.FirstOrDefault(o => o.Guid.Equals(predictionData.DomainId.Guid));
                                var modelMetadata = ClientService.Client.Qsars.FirstOrDefault(o => o.Guid.Equals(predictionData.DomainId.Guid));

                                if (domainMetadata != null || modelMetadata != null)
                                {
                                    domains.Add(new DomainResult(dataPoint, predictionData, domainMetadata, modelMetadata));
                                }
                            }
                        }
                    }
                }
            }

            return domains;
        }

        /// <summary>
        /// Async void lets this method serve as the command's parameterless action while the
        /// awaited work runs.
        /// </summary>
        private async void ExplainDomain()
        {
            await LoadAndShowDomain();
        }
    }

    [Export(typeof(IMenuItemsProvider))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MP_DM_Data_OnlineSearch : IMenuItemsProvider
    {
        #region Properties

        public DM_DataCellContext Context { get; set; }

        [Import] public IToolboxMenuService MenuService { get; set; }

        [Import] public IToolboxClientService ClientService { get; set; }

        /// <summary>
        /// Unlike the explain provider, Order is settable here and starts at zero.
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Removes just one trailing punctuation character per name: "benzene." becomes "benzene",
        /// and "x.." becomes "x.". Names must be non-empty, since Last() on an empty string throws.
        /// </summary>
        private void TrimPunctuationCharacters(IList<string> names)
        {
            for (int i = 0; i < names.Count; i++)
            {
                if (char.IsPunctuation(names[i].Last()))
                {
                    names[i] = names[i].Remove(names[i].Length - 1);
                }
            }
        }

        private bool CanSearchChemicalName(out IList<string> names)
        {
            names = null;
            // Name search needs Context.List to be set; otherwise no names are collected.
            if (Context.List == null) return false;

            var producer = Context.ResultProducer;
            if (!(producer is ITreeNodeChemicalName)) return false;

            var results = producer.GetResults(Context.Chemical, false);

            var allNames = new List<string>();
            // Names from every ChemicalNameResult are merged, so duplicates across results are
            // kept.
            foreach (var cName in results.OfType<ChemicalNameResult>())
            {
                allNames.AddRange(cName.Names);
            }

            // Empty and null names are dropped before trimming, which keeps Last() from failing.
            names = allNames.Where((name) => !string.IsNullOrEmpty(name)).ToList();

            TrimPunctuationCharacters(names);

            // A name made of a single punctuation mark becomes empty after trimming but still
            // counts here.
            return names.Count > 0;
        }

        private bool CanSearchCas(out string cas)
        {
            cas = null;
            if (!(Context?.ResultProducer is ITreeNodeCasNumber)) return false;
            // The CAS is taken from the chemical itself, not from the producer's results.
            cas = Context.Chemical.Cas.ToString();
            return !string.IsNullOrEmpty(cas);
        }

        private bool CanSearchSpecies(out string species)
        {
            //either the node must be SpeciesNode or a string node with species metadata (or a measured physchem)
            var node = Context?.ResultProducer as ITreeNodeStringMetadata;
            // Only string metadata whose name exactly equals the species constant qualifies; its
            // value is the search term.
            if (node != null && node.StringMetaData.Name.Equals(ToolboxConsts.SpeciesStringConstant))
            {
                species = node.StringMetaData.Value;
                return !string.IsNullOrEmpty(species);
            }
            species = null;
            return false;
        }
        #endregion

        public IEnumerable<object> MenuItems
        {
            get
            {
                var items = new List<object>();
                // The else-if chain yields at most one item: chemical names win over CAS, CAS over
                // species, and an empty list is returned when none apply.
                if (CanSearchChemicalName(out var names))
                {
                    items.Add(MenuService.CreateSearchMenuItem(ResourceManagerExtensions.Translate(Properties.Lang.ResourceManager, "MenuItem.Search"), SearchEngineCapabilities.ChemicalName, names));
                }
                else if (CanSearchCas(out var cas))
                {
                    items.Add(MenuService.CreateSearchMenuItem(ResourceManagerExtensions.Translate(Properties.Lang.ResourceManager, "MenuItem.Search"), SearchEngineCapabilities.CAS, new[] { cas }));
                }
                else if (CanSearchSpecies(out var species))
                {
                    items.Add(MenuService.CreateSearchMenuItem(ResourceManagerExtensions.Translate(Properties.Lang.ResourceManager, "MenuItem.Search"), SearchEngineCapabilities.Species, new[] { species }));
                }
                return items;
            }
        }
    }
}
