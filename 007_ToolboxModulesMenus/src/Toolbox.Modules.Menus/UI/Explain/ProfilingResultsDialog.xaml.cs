/*
 * Shows the results of an explanation (profiling) run. The static entry point shows a message when
 * there are no results, explains a single result with no children directly, and otherwise builds a
 * tree of ExplainTreeNode objects and shows the dialog. The last result list is kept in a static
 * property and attached to whichever node is explained. Double-click, the details action and the
 * context menu all lead to ExplainMatch. Selection changes enable details only for leaf nodes
 * whose result names an explainer.
 */
using RENDALOR.Localization;
using RENDALOR.UI.WPF.Controls.Dialogs.Depiction;
using RENDALOR.UI.WPF.Tools;
using RENDALOR.UI.WPF.Tools.Behaviors.Net5;
using RENDALOR.UI.WPF.Tools.Commands;
using RENDALOR.UI.WPF.Tools.Dialogs;
using RENDALOR.UI.WPF.Tools.Models;
using RENDALOR.UI.WPF.Tools.Practices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Toolbox.Client.Declarations.Interfaces;
using Toolbox.Client.Declarations.Results;
using Toolbox.Docking.Client.Services;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.Menus.Properties;
using Toolbox.Modules.Menus.UI.Explain.Models;
using Toolbox.UI.WPF.Dialogs.ChemicalListExplorer;

namespace Toolbox.Modules.Menus.UI.Explain
{
    /// <summary>
    /// Dialogue window to display explain dialogue
    /// </summary>
    public partial class ProfilingResultsDialog : DetailsDialog
    {
        /// <summary>
        /// Set once in the constructor and used by ExplainMatch; the static entry point uses its
        /// own parameter instead.
        /// </summary>
        private readonly IToolboxExplainerService _explainService;

        /// <summary>
        /// Currently displayed hierarchy
        /// </summary>
        public IEnumerable<HierarchicalUnknownDataWrapperModel> Hierarchy { get; set; }

        /// <summary>
        /// The command to show the selected item details
        /// </summary>
        public ParameterCommand OnItemDoubleClickCommand { get; set; }


        /// <summary>
        /// The results of the last explanation
        /// </summary>
        private static IReadOnlyList<IExplainResult> AllResults { get; set; }

        /// <summary>
        /// Shows results of profiling a element with details about them.
        /// </summary>
        /// <param name="subject">The list of results as returned by the explanation process</param>
        public static void ShowProfilingResultsDialog(IDialogService dialogService,
            IToolboxExplainerService explainService,
            IReadOnlyList<ExplainResult> subject)
        {
            // The empty case returns before AllResults is assigned, so the list from an earlier
            // call stays in place.
            if (subject.Count == 0)
            {
                dialogService.ShowMessage(Lang.ResourceManager.Translate("Message.NoExplainResults"), Lang.ResourceManager.Translate("ResultDetails"));

                return;
            }

            // This is static, so each call that gets past the empty check replaces the list for
            // every instance, and ExplainMatch reads it later.
            AllResults = subject;

            // Single Ergebnis ohne ChildElemente
            if (subject.Count == 1 &&
                subject[0].ChildResults.Count == 0)
            {
                // A single result with no children gives nothing to choose from, so it is
                // explained at once or reported as having no explainer.
                if (String.IsNullOrWhiteSpace(subject[0].Explainer))
                {
                    dialogService.ShowMessage(Lang.ResourceManager.Translate("Message.NoDefinedExplainer"), Lang.ResourceManager.Translate("ResultDetails"));
                }
                else
                {
                    explainService.ExplainExact(subject[0], subject[0].Explainer);
                }

                return;
            }

            // Each top-level result becomes a node that carries its whole subtree. ToList builds
            // the nodes once instead of on every enumeration of Hierarchy.
            ProfilingResultsDialog resultsDialog = new ProfilingResultsDialog(explainService)
            {
                Hierarchy = subject.Select(ExplainTreeSelector).ToList()
            };

            // Making the dialog its own DataContext makes its public properties, such as Hierarchy
            // and OnItemDoubleClickCommand, the binding source.
            resultsDialog.DataContext = resultsDialog; // Damit die You <-> Props nicht brechen
            dialogService.ShowDialog(resultsDialog);
        }

        /// <summary>
        /// Initializes the <see cref="ProfilingResultsDialog"/>
        /// </summary>
        /// <param name="explainService">The service to explain a particular result</param>
        private ProfilingResultsDialog(IToolboxExplainerService explainService)
        {
            _explainService = explainService;

            // Creates the XAML elements, including the TreeView that the handlers below read.
            InitializeComponent();

            // Show Command
            OnItemDoubleClickCommand = new ParameterCommand(ExplainMatchIfPossible,
                                                            (Func<bool>)null);
        }

        /// <summary>
        /// Called by the framework for showinging the detailed visualization as soon <see cref="DetailsDialog.DetailedTemplate"/> is set.
        /// </summary>
        public override void OnShowDetails()
        {
            // Uses the current tree selection. CanShowDetails, set in TreeViewSelectedItemChanged,
            // is true only for leaf nodes whose result has a non-blank explainer.
            ExplainMatch(TreeView.SelectedItem as IExplainableNode);
        }


        /// <summary>
        /// Creates a new <see cref="ExplainTreeNode" />
        /// </summary>
        /// <param name="result">The element the node represents</param>
        private static ExplainTreeNode ExplainTreeSelector(ExplainResult result)
        {
            // Recursion depth-first. For example, result A with children B (child D) and C yields
            // A{B{D}, C}, with every node expanded.
            ExplainTreeNode node = new ExplainTreeNode(result);

            foreach (ExplainResult childElement in result.ChildResults)
            {
                ExplainTreeNode childNode = ExplainTreeSelector(childElement);
                node.Children.Add(childNode);
            }

            node.IsExpanded = true;

            return node;
        }

        /// <summary>
        /// The double-click parameter can be any object. Non-explainable items, and results without
        /// an explainer, are ignored. A parent node is not excluded here, unlike the details
        /// action.
        /// </summary>
        private void ExplainMatchIfPossible(object item)
        {
            IExplainableNode selected = item as IExplainableNode;

            if (CanExplainMatch(selected))
            {
                ExplainMatch(selected);
            }
        }

        private void ExplainMatch(IExplainableNode selected)
        {
            // Done before ExplainExact, so the explainer receives the full result list along with
            // the chosen result.
            selected!.ResultToExplain!.AuxResults = AllResults; // AuxResults auf den Kontext setzen
            _explainService.ExplainExact(selected.ResultToExplain, selected.ResultToExplain!.Explainer!);
        }

        // ReSharper disable PossibleNullReferenceException
        private void TreeViewSelectedItemChanged(object sender,
            RoutedPropertyChangedEventArgs<object> e)
        {
            // A selection that is not a wrapper model, or that has children, disables details. For
            // example, a parent with two children gets false even if its own result names an
            // explainer.
            if (TreeView.SelectedItem is not HierarchicalUnknownDataWrapperModel hierarchicalDataWrapperModel ||
                hierarchicalDataWrapperModel.Children.Count is not 0)
            {
                CanShowDetails = false;

                return;
            }

            // Only leaf nodes get here, and they are enabled only when their result has a
            // non-blank explainer.
            CanShowDetails = CanExplainMatch(hierarchicalDataWrapperModel as IExplainableNode);
        }

        // ReSharper restore PossibleNullReferenceException


        /// <summary>
        /// Checks whether an explain for the selected model is possible
        /// </summary>
        /// <param name="node">The model to check</param>
        private static bool CanExplainMatch(IExplainableNode node) => node?.ResultToExplain is not null &&
                                                                   !String.IsNullOrWhiteSpace(node.ResultToExplain.Explainer);

        private void ShowIndividualDepiction(IExplainableNode node)
        {
            // Opens a modal depiction from the result's Smiles, centred on the window that
            // contains this dialog.
            DepictionViewDialog dialog = new DepictionViewDialog(node.ResultToExplain.Smiles, node.ResultToExplain.Smiles)
                                         {
                                             Owner = GetWindow(this),
                                             WindowStartupLocation = WindowStartupLocation.CenterOwner
                                         };
            dialog.ShowDialog();
        }

        private void ShowIndividualList(IExplainableNode node)
        {
            // Opens the node's chemical list display-only, owned by this dialog and centred on it.
            ChemicalListExplorerDialog listExplorerDialog = new ChemicalListExplorerDialog(node.ResultToExplain.ExplainList, ExplorerOptions.OnlyForDisplay)
                                                            {
                                                                Owner = this,
                                                                WindowStartupLocation = WindowStartupLocation.CenterOwner
                                                            };
            listExplorerDialog.EnsureOwnership();
            listExplorerDialog.ShowDialog();
        }

        /// <summary>
        /// Builds the right-click menu for the clicked node. A null context leaves e.ContextMenu
        /// unset.
        /// </summary>
        private void ContextMenuCreating(object sender,
            ContextMenuCreationArgs e)
        {
            if (e!.Context is null)
            {
                return;
            }

            ExplainTreeNode explainTreeNode = e.Context as ExplainTreeNode;
            ContextMenu menu = new ContextMenu();

            // A depiction is offered only for a chemical without a list; nodes with a list get the
            // list explorer instead.
            if (explainTreeNode!.Chemical is not null &&
                explainTreeNode!.ChemicalList is null)
            {
                menu.Items.Add(MenuFactory.CreateItem(Lang.ResourceManager.Translate("PofilingResultsDialog.ContextMenuItem.DepictChemical"), () => ShowIndividualDepiction(explainTreeNode)));
            }

            if (explainTreeNode.ChemicalList is not null)
            {
                menu.Items.Add(MenuFactory.CreateItem(Lang.ResourceManager.Translate("PofilingResultsDialog.ContextMenuItem.DisplayChemicals"), () => ShowIndividualList(explainTreeNode)));
            }

            // Always added, but enabled through CanExplainMatch, which does not require a leaf
            // node the way the details action does.
            menu.Items.Add(MenuFactory.CreateItem(Lang.ResourceManager.Translate("PofilingResultsDialog.ContextMenuItem.Details"),
                                                  () => ExplainMatch(explainTreeNode),
                                                  () => CanExplainMatch(explainTreeNode)));

            // The built menu is handed back through the event arguments.
            e.ContextMenu = menu;
        }
    }
}
