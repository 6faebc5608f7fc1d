/*
 * Marks endpoint-tree nodes that are parameters; declares no members.
 */
namespace Toolbox.General.EndpointTree
{
    public interface ITreeNodeParameter : ITreeNode
    {
    }
}
