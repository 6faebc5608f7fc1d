/*
 * Builds endpoint choosers and backs them with a WPF tree. The factory takes the data provider
 * from the StructureMap container and hands it to a new dialog. The dialog turns the provider's
 * predefined tree into nested TreeViewItems, with each item's Tag holding its node. Choosing an
 * item updates the chosen endpoint, and assigning SelectedEndpoint expands and selects the
 * matching item. Most of the other interface members are plain flags or fixed values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Controls;
using RENDALOR.StructureMap2;
using RENDALOR.UI.WPF.Tools.Dialogs;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.Infrastructure.EndpointSelection;

namespace Toolbox.Modules.Input.EndpointSelection
{
    /// <summary>
    /// Makes the endpoint selection dialogs, fed with the endpoint tree of the session.
    /// </summary>
    [Export(typeof(IFactoryEndpointSelection))]
    public class EndpointSelectionFactory : IFactoryEndpointSelection
    {
        /// <summary>
        /// The version is ignored, so every request gets the latest dialog.
        /// </summary>
        public IEndpointSelectionDialog Create(Version version) => CreateLatest();

        /// <summary>
        /// A dialog fed by the data provider the input module registers (InputModuleServiceRegistry).
        /// </summary>
        public IEndpointSelectionDialog CreateLatest() =>
            new EndpointSelectionDialog(StructureMapContainer.Container.GetInstance<ISelectEndpointDataProvider>());
    }

    /// <summary>
    /// Lets the user choose an endpoint (or a folder of endpoints) of the endpoint tree.
    /// </summary>
    public class EndpointSelectionDialog : OkCancelDialog, IEndpointSelectionDialog, IEndpointSelectionDialogWithSupportingEndpoint
    {
        private readonly TreeView _tree = new TreeView { MinWidth = 420, MinHeight = 300 };
        /// <summary>
        /// Stays hidden until ShowUseSupportingEndpointsUI is called.
        /// </summary>
        private readonly CheckBox _useSupporting = new CheckBox { Content = "Use the supporting endpoints", Visibility = System.Windows.Visibility.Collapsed };
        private DesignationOrdered _selectedEndpoint;

        public EndpointSelectionDialog(ISelectEndpointDataProvider dataProvider)
        {
            Title = "Define target endpoint";
            RequestConfirmOnExit = false;
            foreach (var root in dataProvider.GetPredefinedTree())
            {
                _tree.Items.Add(Item(root));
            }

            // An item whose Tag is not an ITreeNodeEndpoint, such as a folder node, leaves the
            // previous choice in place.
            _tree.SelectedItemChanged += (s, e) =>
            {
                if ((e.NewValue as TreeViewItem)?.Tag is ITreeNodeEndpoint node)
                {
                    _selectedEndpoint = new DesignationOrdered(node.RigidPath, node.Description, node.FlexPathNames);
                }
            };
            var panel = new StackPanel();
            panel.Children.Add(_tree);
            panel.Children.Add(_useSupporting);
            Content = panel;
        }

        /// <summary>
        /// Units are not offered, which is why SelectedUnit and SelectedFamilyGroup always return
        /// null.
        /// </summary>
        public bool ImplementsUnitSelection => false;

        public bool CanUndefineTargetEndpoint { get; set; }

        public bool CanUsePredefinedEndpoint { get; set; } = true;

        public bool IsUnitsVisible { get; set; }

        public bool AllowMixedEndpoint { get; set; }

        public bool AllowEnteringCustomValues { get; set; }

        public bool LeaveMetadataFieldsEmpty { get; set; }

        public IUnitInfo SelectedUnit => null;

        public IUnitFamily SelectedFamilyGroup => null;

        public DesignationOrdered SelectedEndpoint
        {
            get => _selectedEndpoint;
            // Selecting the item raises SelectedItemChanged, which replaces the stored value with
            // a new DesignationOrdered built from that item's node. A null value clears the choice
            // but leaves the tree selection as it was.
            set
            {
                _selectedEndpoint = value;
                if (value != null)
                {
                    Select(_tree.Items, value.RigidPath);
                }
            }
        }

        public bool ApplyTreeHierarchyOnActiveList { get; set; }

        /// <summary>
        /// Gets the metadata labels of the endpoint chosen, in their order.
        /// </summary>
        public List<string> OrderedMetadataLabels => _selectedEndpoint?.Description.AllNames.ToList() ?? new List<string>();

        public List<DesignationOrdered> StronglyDefinedEndpoints { get; set; } = new List<DesignationOrdered>();

        public void ShowUseSupportingEndpointsUI() => _useSupporting.Visibility = System.Windows.Visibility.Visible;

        /// <summary>
        /// An indeterminate (null) check state counts as not checked.
        /// </summary>
        public bool UseSupportingEndpoints => _useSupporting.IsChecked == true;

        public List<DesignationOrdered> SupportingEndpoints { get; set; } = new List<DesignationOrdered>();

        /// <summary>
        /// Recurses once per tree level; the header text comes from the node's ToString.
        /// </summary>
        private static TreeViewItem Item(ITreeNode node)
        {
            var item = new TreeViewItem { Header = node.ToString(), Tag = node };
            foreach (var child in node.ChildTreeNodes)
            {
                item.Items.Add(Item(child));
            }

            return item;
        }

        /// <summary>
        /// Searches one level at a time and stops at the first item whose endpoint path is
        /// contained in the target path. Items not tagged with an ITreeNodeEndpoint are skipped
        /// along with their children. For a 3-element target, a matching 1-element item is expanded
        /// and searched further, and the 3-element match is selected. If nothing matches, nothing
        /// is selected.
        /// </summary>
        private static void Select(ItemCollection items, IRigidPath path)
        {
            foreach (TreeViewItem item in items)
            {
                if (item.Tag is ITreeNodeEndpoint node && path.Contains(node.RigidPath))
                {
                    item.IsExpanded = true;
                    if (node.RigidPath.Count == path.Count)
                    {
                        item.IsSelected = true;
                    }
                    else
                    {
                        Select(item.Items, path);
                    }

                    return;
                }
            }
        }
    }
}
