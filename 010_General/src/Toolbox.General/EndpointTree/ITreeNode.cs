/*
 * Minimal tree node: an id and parent id, a caption and the captions along its path, the objects
 * it depends on, and its child nodes.
 */
using System.Collections.Generic;
using Toolbox.General.Objects;

namespace Toolbox.General.EndpointTree
{
    public interface ITreeNode
    {
        int Id { get; }
        int ParentId { get; }
        string Caption { get; }
        IReadOnlyList<string> PathCaptions { get; }
        IEnumerable<IToolboxObjectInfo> DependOnObjects { get; }
        IReadOnlyList<ITreeNode> ChildTreeNodes { get; }
    }
}
