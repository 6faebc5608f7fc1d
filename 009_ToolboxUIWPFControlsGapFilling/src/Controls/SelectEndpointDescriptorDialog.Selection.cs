using Toolbox.Client.Declarations;

namespace Toolbox.UI.WPF.Controls.GapFilling
{
    /// <summary>
    /// The endpoint chosen in the dialog, as the descriptor (or domain) of a state.
    /// </summary>
    public partial class SelectEndpointDescriptorDialog
    {
        /// <summary>
        /// Gets the endpoint chosen as the descriptor.
        /// </summary>
        public IResultProducer SelectedDescriptor => SelectedResultProducer;

        /// <summary>
        /// Gets the model of the endpoint chosen (the endpoint's row), or null.
        /// </summary>
        public IResultProducer SelectedModel => SelectedResultProducer;

        /// <summary>
        /// Gets or sets a value indicating whether the prediction's details are shown once the endpoint is taken.
        /// </summary>
        public bool ViewSelectedModel { get; set; }
    }
}
