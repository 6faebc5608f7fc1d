/*
 * Marks endpoint-tree nodes of a profile type; adds no members.
 */
namespace Toolbox.General.EndpointTree
{
    public interface ITreeNodeProfileType : ITreeNode
    {
    }
}
