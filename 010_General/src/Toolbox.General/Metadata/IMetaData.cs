/*
 * Named metadata that is equatable, comparable and exposes an integer type order.
 */
using System;

namespace Toolbox.General.Metadata
{
    public interface IMetaData : INamedField, IEquatable<IMetaData>, IComparable<IMetaData>
    {
        int TypeOrder { get; }
    }
}
