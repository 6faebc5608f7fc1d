/*
 * Declares a path as read-only string segments, comparable with paths or plain lists, plus a
 * containment check.
 */
using System;
using System.Collections.Generic;

namespace Toolbox.General.EndpointTree
{
    public interface IRigidPath : IReadOnlyList<string>, IEquatable<IRigidPath>, IEquatable<IReadOnlyList<string>>
    {
        bool Contains(IRigidPath other);
    }
}
