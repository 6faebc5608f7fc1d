/*
 * Lets the user pick a result producer from a tree built out of a chemical list's producers. The
 * constructor loads the tree into the tree control. The caller subscribes to OkButtonClicked and
 * reads SelectedResultProducer once the event fires.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Toolbox.Client.Declarations;
using Toolbox.Infrastructure.Services;
using RENDALOR.UI.WPF.Tools.Dialogs;
using Toolbox.UI.WPF.Controls.DesignationTree;

namespace Toolbox.UI.WPF.Controls.GapFilling
{
    /// <summary>
    /// Create an endpoint descriptor from a selected entry
    /// </summary>
    public partial class SelectEndpointDescriptorDialog : OkCancelDialog
    {
        private readonly IDialogService _dialogService = null;

        private EventHandler _okButtonClicked = null;

        public SelectEndpointDescriptorDialog(IChemicalList chemList, IDialogService dlgService) : base()
        {
            InitializeComponent();
            _dialogService = dlgService;

            AddResultProducers(chemList);
        }
        
        private void AddResultProducers(IChemicalList chemList)
        {
            DesignationTree<DesignationTreeStatisticsNode> designationTree = new DesignationTree<DesignationTreeStatisticsNode>();

            bool includeInList = true;
            bool includeNested = false;
            designationTree.BuildFromChemicalProducers(chemList, includeInList, includeNested);

            // Only the root's children are bound, so the root node itself never appears as an item
            // in the control.
            this.designationTreeControl.ItemsSource = designationTree.Root.Children;
        }

        public override bool HasAnyUnsavedChanges()
        {
            return false;
        }

        protected override void OnOkButtonClicked(object sender, RoutedEventArgs e)
        {
            // The base implementation is not called, so OK only raises the event to whatever
            // handlers were added through OkButtonClicked.
            _okButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        public IResultProducer SelectedResultProducer
        {
            get
            {
                // Yields null when nothing is selected or when the selected item is not a
                // DesignationTreeNode.
                return (this.designationTreeControl.SelectedItem as DesignationTreeNode)?.ResultProducer;
            }
        }

        /// <summary>
        /// Custom accessors store the handlers in the private delegate that OnOkButtonClicked
        /// invokes.
        /// </summary>
        public event EventHandler OkButtonClicked
        {
            add { _okButtonClicked += value; }
            remove { _okButtonClicked -= value; }
        }
    }
}
