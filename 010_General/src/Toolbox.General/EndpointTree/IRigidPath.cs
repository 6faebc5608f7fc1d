/*
 * Path as an ordered sequence of string segments, with indexed access, equality against other
 * paths and an EqualLength check.
 */
using System;
using System.Collections.Generic;

namespace Toolbox.General.EndpointTree
{
    public interface IRigidPath : IEnumerable<string>, IEquatable<IRigidPath>
    {
        #region Properties

        string this[int index] { get; }

        #endregion Properties

        #region Methods
        bool EqualLength(IRigidPath otherPath);

        #endregion Methods
    }
}
