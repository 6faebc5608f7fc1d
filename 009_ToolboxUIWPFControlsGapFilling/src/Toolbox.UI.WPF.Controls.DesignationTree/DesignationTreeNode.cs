using System.Collections.ObjectModel;
using Toolbox.Client.Declarations;

namespace Toolbox.UI.WPF.Controls.DesignationTree
{
    /// <summary>
    /// A node of a designation tree: a row (result producer) of the endpoint tree, with its child rows.
    /// </summary>
    public class DesignationTreeNode
    {
        public DesignationTreeNode(IResultProducer resultProducer)
        {
            ResultProducer = resultProducer;
        }

        public IResultProducer ResultProducer { get; }

        public string Caption => ResultProducer?.Caption;

        public ObservableCollection<DesignationTreeNode> Children { get; } = new ObservableCollection<DesignationTreeNode>();

        public override string ToString() => Caption;
    }
}
