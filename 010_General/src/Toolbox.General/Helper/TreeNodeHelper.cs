using System;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Metadata;

namespace Toolbox.General.Helper
{
    /// <summary>Extension of the <see cref="ITreeNode"/> that allows to
    /// convert to designation and traversal of child nodes.</summary>
    public static class TreeNodeHelper
    {
        /// <summary>Gets the designation of this node.</summary>
        /// <returns>Node designation.</returns>
        public static IDesignation ToDesignation(this ITreeNode treeNode)
        {
            // An endpoint is already a designation and is returned as the same instance. Other
            // nodes get a new designation with an empty description.
            if (treeNode is ITreeNodeEndpoint ep) return ep;
            return new Designation(treeNode.PathCaptions, Description.EmptyDescription);
        }

        /// <summary>Traverses child node.</summary>
        /// <param name="action">Action called, the return value defines whether
        /// the tracing method should enter into the node's child nodes.</param>
        public static void TraceChildNodes(this ITreeNode node, Func<ITreeNode, bool> action)
        {
            // This is a depth-first pre-order walk that skips the starting node itself. Returning
            // false prunes only that node's subtree, and its siblings are still visited.
            foreach (var treeNode in node.ChildTreeNodes)
            {
                if (action(treeNode)) TraceChildNodes(treeNode, action);
            }
        }
    }
}
