/*
 * Endpoint tree node that also carries a designation and two string lists of flexible path names
 * and values.
 */
using Toolbox.General.Objects;
using System.Collections.Generic;

namespace Toolbox.General.EndpointTree.Endpoint
{
    public interface ITreeNodeEndpoint : ITreeNode, IDesignation
    {
        IReadOnlyList<string> FlexPathValues { get; }
        IReadOnlyList<string> FlexPathNames { get; }
    }
}
