using System.Collections.Generic;
using Toolbox.Client.Declarations.Interfaces;
using Toolbox.General.Objects;

namespace Toolbox.Client.Declarations.Results
{
    /// <summary>
    /// A result of a data matrix cell to explain: its text, the toolbox object that gave it and the cell's chemical and list.
    /// </summary>
    public class ExplainResult : IExplainResult
    {
        public ExplainResult(IUiState state, string caption, IToolboxObjectInfo producerObject, IResultProducer resultProducer)
        {
            Caption = caption;
            ProducerObject = producerObject;
            Explainer = producerObject?.ResultsExplainer;
            ResultProducer = resultProducer;
            ExplainChemical = state?.Chemical;
            Smiles = state?.Chemical?.RSmiles;
        }

        /// <summary>
        /// The result of a gap filling to explain: its target and the chemicals (training set) the prediction was made from.
        /// </summary>
        public ExplainResult(IUiState state, GapFilling.GfTargetChemical target, IChemicalList trainingSet, IResultProducer resultProducer = null,
            IToolboxObjectInfo producerObject = null)
            : this(state, (producerObject as RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata.ToolboxObjectInfo)?.Caption ?? target?.RSmiles, producerObject, resultProducer ?? state?.ResultProducer)
        {
            Smiles = target?.RSmiles;
            ExplainList = trainingSet;
        }

        public string Caption { get; }

        public string Explainer { get; set; }

        public IToolboxObjectId ProducerObject { get; }

        /// <summary>
        /// Gets the row of the result, or null.
        /// </summary>
        public IResultProducer ResultProducer { get; }

        public IChemical ExplainChemical { get; set; }

        public IChemicalList ExplainList { get; set; }

        public string Smiles { get; set; }

        public IReadOnlyList<IExplainResult> AuxResults { get; set; }

        /// <summary>
        /// Gets the results this one is made of (the categories of a profiling result).
        /// </summary>
        public List<ExplainResult> ChildResults { get; } = new List<ExplainResult>();

        public override string ToString() => Caption;
    }
}
