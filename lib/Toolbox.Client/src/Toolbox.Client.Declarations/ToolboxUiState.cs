using System.Collections.Generic;
using Toolbox.Client.Declarations.Interfaces;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// The state of the user interface: the selected document, list, result producer and chemical.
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

        /// <summary>
        /// The state of a list: its document, the row and the chemical selected.
        /// </summary>
        public ToolboxUiState(IChemicalList list, IResultProducer resultProducer, IReadOnlyList<IResultProducer> relevantProducers, IChemical chemical)
        {
            Document = list?.Document;
            List = list;
            ResultProducer = resultProducer;
            RelevantProducers = relevantProducers ?? new List<IResultProducer>();
            Chemical = chemical;
        }

        /// <summary>
        /// A state written for saving: its format version and its values by name (see <see cref="SerializedToolboxUIStateV1"/>).
        /// </summary>
        public ToolboxUiState(int version, Dictionary<object, object> data)
        {
            Version = version;
            Data = data;
        }

        /// <summary>
        /// How a saved state is written.
        /// </summary>
        public enum SerializationFormat
        {
            Xml,
            Json
        }

        public int Version { get; }

        public Dictionary<object, object> Data { get; }

        public SerializationFormat Format { get; set; }

        /// <summary>
        /// Gets the rows relevant to <see cref="ResultProducer"/>.
        /// </summary>
        public IReadOnlyList<IResultProducer> RelevantProducers { get; } = new List<IResultProducer>();

        public IDocument Document { get; init; }

        public IChemicalList List { get; init; }

        public IResultProducer ResultProducer { get; init; }

        public IChemical Chemical { get; init; }

        /// <summary>
        /// Gets a value indicating whether the result producer aggregates the data of the chemical.
        /// </summary>
        public virtual bool ProducerAggregateData => false;
    }
}
