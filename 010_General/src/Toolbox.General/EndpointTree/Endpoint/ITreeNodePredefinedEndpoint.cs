/*
 * Predefined endpoint node with a settable flag for whether a dynamic tree hierarchy is set.
 */
namespace Toolbox.General.EndpointTree.Endpoint
{
    public interface ITreeNodePredefinedEndpoint : ITreeNodePredefined, ITreeNodeEndpoint
    {
        bool DynamicTreeHierarchySet { get; set; }
    }
}
