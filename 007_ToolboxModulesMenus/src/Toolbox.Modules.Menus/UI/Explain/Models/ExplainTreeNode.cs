using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Interfaces;
using Toolbox.Client.Declarations.Results;
using Toolbox.General.Objects;
using RENDALOR.UI.WPF.Tools.Models;

namespace Toolbox.Modules.Menus.UI.Explain.Models
{
    /// <summary>
    /// Tree node for <see cref="ExplainResult"/> result
    /// </summary>
    public class ExplainTreeNode : HierarchicalUnknownDataWrapperModel, IExplainableNode
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ExplainTreeNode(ExplainResult resultToExplain)
        {
            ResultToExplain = resultToExplain;
            Data = resultToExplain.Caption;
        }

        /// <inheritdoc />
        public IToolboxObjectId ToolboxObjectId => ResultToExplain.ProducerObject;

        /// <inheritdoc />
        public IExplainResult ResultToExplain { get; private set; }

        /// <summary>
        /// The chemical the node represents
        /// </summary>
        public IChemical Chemical => ResultToExplain.ExplainChemical;

        /// <summary>
        /// The list the node represents
        /// </summary>
        public IChemicalList ChemicalList => ResultToExplain.ExplainList;
    }
}
