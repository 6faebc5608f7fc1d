using Toolbox.General.EndpointTree;
using Toolbox.General.Substance;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    public static class ToolboxResultTextExtensions
    {
        /// <summary>
        /// The text of one result of <paramref name="chemical"/> in the row <paramref name="treeNode"/>, as the data matrix shows it.
        /// </summary>
        public static string GetText(this ToolboxResult result, ITypedChemical chemical, ITreeNode treeNode, IResultFormatter formatter)
        {
            return formatter.Format(new[] { result }, chemical?.RSmiles);
        }
    }
}
