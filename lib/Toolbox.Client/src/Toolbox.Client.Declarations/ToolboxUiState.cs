using Toolbox.Client.Declarations.Interfaces;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// The state of the user interface: the selected document, list, result producer and chemical
    /// </summary>
    public class ToolboxUiState : IUiState
    {
        public ToolboxUiState(IUiState other)
        {
            Document = other.Document;
            List = other.List;
            ResultProducer = other.ResultProducer;
            Chemical = other.Chemical;
        }

        public ToolboxUiState(IDocument document, IChemicalList list, IResultProducer resultProducer, IChemical chemical)
        {
            Document = document;
            List = list;
            ResultProducer = resultProducer;
            Chemical = chemical;
        }

        public IDocument Document { get; }

        public IChemicalList List { get; }

        public IResultProducer ResultProducer { get; }

        public IChemical Chemical { get; }

        /// <summary>
        /// Whether the result producer aggregates the data of the chemical
        /// </summary>
        public virtual bool ProducerAggregateData => false;
    }
}
