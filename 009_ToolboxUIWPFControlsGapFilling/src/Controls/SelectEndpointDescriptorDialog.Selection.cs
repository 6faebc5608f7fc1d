using Toolbox.Client.Declarations;

namespace Toolbox.UI.WPF.Controls.GapFilling
{
    /// <summary>
    /// The endpoint chosen in the dialog, as the descriptor (or domain) of a state.
    /// </summary>
    public partial class SelectEndpointDescriptorDialog
    {
        /// <summary>
        /// The endpoint chosen as the descriptor
        /// </summary>
        public IResultProducer SelectedDescriptor => SelectedResultProducer;

        /// <summary>
        /// The model of the endpoint chosen (the endpoint's row), or null
        /// </summary>
        public IResultProducer SelectedModel => SelectedResultProducer;

        /// <summary>
        /// Whether the prediction's details are shown once the endpoint is taken
        /// </summary>
        public bool ViewSelectedModel { get; set; }
    }
}
