/*
 * Lets the user pick one endpoint from a flat list of every endpoint under the client's root
 * producers, and hands it back as a DesignationOrdered. The constructor gets the client from the
 * StructureMap container and walks each endpoint tree depth-first, keeping only each endpoint's
 * path. SelectedEndpoint and the list's selection are matched by path, and Accept, run by
 * OkCommand, builds a new DesignationOrdered from the selected item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using RENDALOR.StructureMap2;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.Client.Declarations;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Metadata;

namespace Toolbox.UI.WPF.Dialogs.SelectEndpoint
{
    /// <summary>
    /// Lets the user pick an endpoint of the client's endpoint tree (the target endpoint).
    /// </summary>
    public partial class SelectEndpointDialog2 : Window
    {
        private DesignationOrdered _selectedEndpoint;

        public SelectEndpointDialog2()
        {
            var client = StructureMapContainer.Container.GetInstance<IToolboxClient>();
            Endpoints = client.StaticProducers.RootProducers.OfType<ITreeNodeEndpoint>().SelectMany(Flatten)
                .Select(e => new EndpointItem(e.RigidPath.ToList())).ToList();
            OkCommand = new ActionCommand(Accept, () => EndpointsList.SelectedItem != null);
            InitializeComponent();
            // EndpointsList exists only after InitializeComponent, so this subscription comes
            // after it and re-checks whether OK is enabled on each selection change.
            EndpointsList.SelectionChanged += (s, e) => ((ActionCommand)OkCommand).CheckCanExecute();
            DataContext = this;
        }

        public IReadOnlyList<EndpointItem> Endpoints { get; }

        public ICommand OkCommand { get; }

        /// <summary>
        /// Gets or sets the endpoint picked; set before the dialog opens, the endpoint shown as picked.
        /// </summary>
        public DesignationOrdered SelectedEndpoint
        {
            get => _selectedEndpoint;
            set
            {
                _selectedEndpoint = value;
                // Compares path segments in order, so a null value or a path not in the list
                // clears the selection.
                EndpointsList.SelectedItem = Endpoints.FirstOrDefault(e => value != null && e.Path.SequenceEqual(value.RigidPath));
            }
        }

        private void Accept()
        {
            var path = ((EndpointItem)EndpointsList.SelectedItem).Path;
            // Only the path is carried over, with an empty description and an empty list.
            _selectedEndpoint = new DesignationOrdered(path, new Description(), new List<string>());
            // Setting DialogResult also closes the window, so ShowDialog returns true.
            DialogResult = true;
        }

        private static IEnumerable<ITreeNodeEndpoint> Flatten(ITreeNodeEndpoint endpoint)
        {
            // Pre-order, so a node comes before its descendants: root A with child B gives A, then
            // A / B.
            return new[] { endpoint }.Concat(((IResultProducer)endpoint).ChildNodes.OfType<ITreeNodeEndpoint>().SelectMany(Flatten));
        }

        /// <summary>
        /// An endpoint of the list: its path in the endpoint tree.
        /// </summary>
        public class EndpointItem
        {
            public EndpointItem(IReadOnlyList<string> path)
            {
                Path = path;
            }

            public IReadOnlyList<string> Path { get; }

            public string Caption => string.Join(" / ", Path);
        }
    }
}
