using System.Collections.Generic;
using Toolbox.General.Objects;

namespace Toolbox.Client.Declarations.Interfaces
{
    /// <summary>
    /// A result that an explainer can explain.
    /// </summary>
    public interface IExplainResult
    {
        /// <summary>
        /// Gets the id of the explainer that shows the explanation.
        /// </summary>
        string Explainer { get; }

        /// <summary>
        /// Gets the toolbox object (profiler, QSAR, ...) that gave the result.
        /// </summary>
        IToolboxObjectId ProducerObject { get; }

        /// <summary>
        /// Gets the chemical the result is about, or null.
        /// </summary>
        IChemical ExplainChemical { get; }

        /// <summary>
        /// Gets the chemicals the result is about, or null.
        /// </summary>
        IChemicalList ExplainList { get; }

        /// <summary>
        /// Gets the SMILES of the chemical the result is about.
        /// </summary>
        string Smiles { get; }

        /// <summary>
        /// Gets or sets the other results explained with this one.
        /// </summary>
        IReadOnlyList<IExplainResult> AuxResults { get; set; }
    }
}
