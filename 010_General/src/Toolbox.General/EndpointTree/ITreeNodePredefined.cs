/*
 * Marks endpoint-tree nodes that are predefined; declares no members.
 */
namespace Toolbox.General.EndpointTree
{
    public interface ITreeNodePredefined : ITreeNode
    {
    }
}
