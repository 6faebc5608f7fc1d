/*
 * Numeric metadata that is also scalar data, is cloneable and equatable, and can test whether it
 * covers another item.
 */
using System;
using Toolbox.General.Data;

namespace Toolbox.General.Metadata
{
    public interface IDataMetaData : IData, IScalarData, ICloneable, IMetaData, IEquatable<IDataMetaData>
    {
        bool Cover(IDataMetaData other);
    }
}
