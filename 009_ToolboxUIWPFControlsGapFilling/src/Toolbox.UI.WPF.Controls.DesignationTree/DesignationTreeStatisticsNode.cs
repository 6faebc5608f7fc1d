using Toolbox.Client.Declarations;

namespace Toolbox.UI.WPF.Controls.DesignationTree
{
    /// <summary>
    /// A node of a designation tree that shows how many chemicals of the list have data in its row.
    /// </summary>
    public class DesignationTreeStatisticsNode : DesignationTreeNode
    {
        public DesignationTreeStatisticsNode(IResultProducer resultProducer, int chemicalsWithData)
            : base(resultProducer)
        {
            ChemicalsWithData = chemicalsWithData;
        }

        public int ChemicalsWithData { get; }

        public override string ToString() => $"{Caption} ({ChemicalsWithData})";
    }
}
