/*
 * String metadata with a value, an artificial flag and a test of whether it covers another.
 */
using System;

namespace Toolbox.General.Metadata
{
    public interface IStringMetaData : IMetaData, IEquatable<IStringMetaData>
    {
        bool IsArtificial { get; }
        string Value { get; }
        bool Cover(IStringMetaData other);
    }
}
