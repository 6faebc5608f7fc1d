/*
 * Marks endpoint-tree nodes of a profile; declares no members.
 */
namespace Toolbox.General.EndpointTree
{
    public interface ITreeNodeProfile : ITreeNode
    {
    }
}
