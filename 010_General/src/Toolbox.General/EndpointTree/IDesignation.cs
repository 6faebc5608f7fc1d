/*
 * Identifies a tree position by rigid path and description, and is equatable with other
 * designations.
 */
using System;
using Toolbox.General.Metadata;

namespace Toolbox.General.EndpointTree
{
    public interface IDesignation : IEquatable<IDesignation>
    {
        IRigidPath RigidPath { get; }
        IDescription Description { get; }
    }
}
