/*
 * Equality for IToolboxObjectId records rests only on their Guid values, with hashing on the same
 * Guid; two nulls count as equal, while exactly one null counts as unequal.
 */
using System.Collections.Generic;
using Toolbox.General.Objects;

namespace Toolbox.General.Helper
{
    /// <summary>Helper <see cref="IEqualityComparer{T}"/> for
    /// <see cref="IToolboxObjectId"/> full records.</summary>
    /// <typeparam name="T">Type.</typeparam>
    public class ToolboxObjectIdEqualityComparer<T> : IEqualityComparer<T> where T : IToolboxObjectId
    {
        /// <inheritdoc/>
        public bool Equals(T x, T y)
        {
            if (x is null && y is null)
            {
                return true;
            }
            if (y is null || x is null)
            {
                return false;
            }
            return object.Equals(x.Guid, y.Guid);
        }

        /// <inheritdoc/>
        public int GetHashCode(T obj)
        {
            return obj.Guid.GetHashCode();
        }
    }
}
