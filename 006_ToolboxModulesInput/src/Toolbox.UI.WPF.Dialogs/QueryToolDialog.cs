/*
 * Builds a chemical search from the dialog's inputs when the dialog is accepted. The constructor
 * fills the endpoint list with the paths of the leaf producers of the client's producer tree and
 * lays the inputs out in a stack panel. The Closing handler acts only on an accepted close: it
 * rejects a CAS text that is not blank and does not parse, then calls BuildSearch, stores the
 * result in both SearchGraph and Scheme, and hands Sources to setSources. BuildSearch turns the
 * filled-in inputs into a substance query and a data-path query and joins them in one SearchGraph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CommonServiceLocator;
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.SearchQuery.IUCLID;
using RENDALOR.SearchQuery.IUCLID.Identifiers;
using RENDALOR.SearchTree;
using RENDALOR.Tools.IDNumbers;
using RENDALOR.UI.WPF.Tools.Dialogs;
using Toolbox.Client.Declarations;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.TTSC;

namespace Toolbox.UI.WPF.Dialogs.QueryTool
{
    /// <summary>
    /// The query tool: builds a search of chemicals by CAS number, name or structure (whole or as a fragment),
    /// and by having data at an endpoint of the endpoint tree; the parts filled in must all hold.
    /// </summary>
    public class QueryToolDialog : OkCancelDialog
    {
        private readonly TextBox _cas = new TextBox();
        private readonly TextBox _name = new TextBox();
        private readonly TextBox _smiles = new TextBox();
        private readonly CheckBox _fragment = new CheckBox { Content = "Substructure" };
        private readonly ComboBox _endpoint = new ComboBox { IsEditable = false };

        /// <param name="mode">What the search is for.</param>
        /// <param name="sources">The data sources searched.</param>
        /// <param name="setSources">Makes the sources the current ones when the search is accepted.</param>
        public QueryToolDialog(QueryToolMode mode, List<ITwoTierSelectionItem> sources, Func<List<ITwoTierSelectionItem>, Window, bool> setSources)
        {
            Mode = mode;
            Sources = sources;
            Title = mode == QueryToolMode.GATHER_DATA ? "Query tool - gather data" : "Query tool";
            RequestConfirmOnExit = false;

            var client = ServiceLocator.Current.GetInstance<IToolboxClientService>().Client;
            // Each entry is a leaf's FullPath joined with " > ", so a FullPath of A, B, C reads "A
            // > B > C". The leading empty entry stands for no endpoint filter.
            _endpoint.ItemsSource = new[] { "" }.Concat(Leaves(client.StaticProducers.RootProducers).Select(p => string.Join(" > ", p.FullPath))).ToList();
            // Index 0 is the empty entry, so by default no endpoint is required.
            _endpoint.SelectedIndex = 0;

            var panel = new StackPanel { MinWidth = 420 };
            foreach (var (label, input) in new (string, Control)[] { ("CAS number", _cas), ("Name", _name), ("SMILES", _smiles), ("", _fragment), ("Has data at", _endpoint) })
            {
                panel.Children.Add(new Label { Content = label });
                panel.Children.Add(input);
            }
            Content = panel;

            Closing += (s, e) =>
            {
                if (DialogResult == true)
                {
                    // A blank CAS field is allowed and adds no CAS criterion. Only text that is
                    // not blank and does not parse blocks the close.
                    if (!string.IsNullOrWhiteSpace(_cas.Text) && !CasNumber.TryParse(_cas.Text, out _))
                    {
                        MessageBox.Show(this, "The CAS number is not valid.", Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                        // Cancelling keeps the dialog open for correction, leaves SearchGraph and
                        // Scheme unchanged, and skips setSources.
                        e.Cancel = true;
                        return;
                    }

                    SearchGraph = BuildSearch();
                    Scheme = SearchGraph;
                    // Runs after SearchGraph is set, so setSources can already read the built
                    // search from this dialog.
                    setSources?.Invoke(Sources, this);
                }
            };
        }

        public QueryToolMode Mode { get; }

        public List<ITwoTierSelectionItem> Sources { get; }

        /// <summary>
        /// Gets or sets the design of the query, kept to open the tool with it again.
        /// </summary>
        public object Scheme { get; set; }

        /// <summary>
        /// Gets the search built, when the dialog was accepted.
        /// </summary>
        public SearchGraph SearchGraph { get; private set; }

        private SearchGraph BuildSearch()
        {
            var identifiers = new StructuralIdentifiers();
            if (CasNumber.TryParse(_cas.Text, out var cas))
            {
                identifiers.Identifiers.Add(new CasIdentifier { Cas = cas });
            }

            if (!string.IsNullOrWhiteSpace(_name.Text))
            {
                identifiers.Identifiers.Add(new NamesIdentifier { Names = new List<string> { _name.Text.Trim() } });
            }

            if (!string.IsNullOrWhiteSpace(_smiles.Text))
            {
                identifiers.Identifiers.Add(new SmilesIdentifier { Smiles = _smiles.Text.Trim(), IsSubfragmentSearch = _fragment.IsChecked == true });
            }

            // When no identifier is filled in, the substance side is null rather than an empty
            // query.
            var substance = identifiers.Identifiers.Count == 0 ? null
                : new SearchQueryIUCLID(new SearchSubstance(true) { SubstanceIdentifiers = identifiers });

            DataPointQuery data = null;
            // The empty entry selects no data criterion, which leaves data null.
            if (_endpoint.SelectedItem is string endpoint && endpoint.Length > 0)
            {
                data = new DataPointQuery();
                PathTreeNode parent = null;
                // Rebuilds the chain the combo entry was joined from: "A > B > C" gives A as the
                // DataPath root, B as A's child and C as B's child.
                foreach (var step in endpoint.Split(" > "))
                {
                    var node = new EndpointPathTreeNode(step);
                    if (parent == null)
                    {
                        data.DataPath.Add(node);
                    }
                    else
                    {
                        parent.AddChild(node);
                    }

                    parent = node;
                }
            }

            var graph = new SearchGraph();
            graph.ConstructScheme(new QueryNode(substance), new QueryNode(data));
            return graph;
        }

        /// <summary>
        /// Works depth-first: a producer without child nodes is yielded itself, and otherwise its
        /// subtree is searched, so only leaves reach the endpoint list.
        /// </summary>
        private static IEnumerable<IResultProducer> Leaves(IEnumerable<IResultProducer> producers) =>
            producers.SelectMany(p => p.ChildNodes.Count == 0 ? new[] { p } : Leaves(p.ChildNodes));
    }
}
