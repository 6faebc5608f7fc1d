namespace Toolbox.Client.Declarations.ExtraActions
{
    /// <summary>
    /// What an extra action is run on: the state of the user interface and the row.
    /// </summary>
    public class ExtraActionsClientArgs
    {
        public ExtraActionsClientArgs(ToolboxUiState state, IResultProducer producer)
        {
            State = state;
            Producer = producer;
        }

        public ToolboxUiState State { get; }

        public IResultProducer Producer { get; }
    }
}
