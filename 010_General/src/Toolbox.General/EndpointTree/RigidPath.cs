/*
 * RigidPath holds an ordered list of path segments plus a derived key, which is the segments
 * lowercased and joined with " | ". The string constructor splits on a delimiter and normalizes
 * each segment through MetaDataUnifyHelper, while the other constructors copy segments as given.
 * Object equality and hashing use the key, the IReadOnlyList and IRigidPath overloads compare
 * segments one by one ignoring case, and Contains tests for a prefix. Only the segment list is
 * serialized, so the key is rebuilt after deserialization.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Toolbox.General.Helper;

namespace Toolbox.General.EndpointTree
{
    [DataContract]
    public class RigidPath : IRigidPath
    {
        [DataMember]
        private readonly List<string> _endpointPath;

        /// <summary>
        /// Split always yields at least one segment, so a path built here is never empty, and Root
        /// and Leaf work on it.
        /// </summary>
        public RigidPath(string path, char delimiter = '#')
        {
            _endpointPath = path
                .Split(delimiter)
                .Select(MetaDataUnifyHelper.UnifyRigidPath)
                .ToList();
            _endpointPath.TrimExcess();
            PathKey = ToKey(_endpointPath);
        }

        /// <summary>
        /// Segments are copied without normalization. With toKeyOnly set, TrimExcess is skipped, so
        /// the list may keep spare capacity.
        /// </summary>
        public RigidPath(IEnumerable<string> nodes, bool toKeyOnly = false)
        {
            if (toKeyOnly)
            {
                _endpointPath = nodes.ToList();
            }
            else
            {
                _endpointPath = new List<string>(nodes);
                _endpointPath.TrimExcess();
            }

            PathKey = ToKey(_endpointPath);
        }

        /// <summary>
        /// The key is copied from the source rather than recomputed, because the segments are
        /// identical.
        /// </summary>
        public RigidPath(RigidPath path)
        {
            _endpointPath = new List<string>(path);
            _endpointPath.TrimExcess();
            PathKey = path.PathKey;
        }

        #region Properties

        /// <summary>
        /// Last and First throw InvalidOperationException on an empty path, which only the
        /// enumerable constructor can produce.
        /// </summary>
        public string Leaf => _endpointPath.Last();

        public string Root => _endpointPath.First();

        /// <summary>
        /// This returns the live internal list. PathKey is not recomputed if a caller changes it.
        /// </summary>
        public List<string> EndpointPath => _endpointPath;

        public string PathKey { get; private set; }

        public static string PathKeyDelimiter => " | ";

        #endregion

        #region Enumeration

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<string> GetEnumerator()
        {
            return _endpointPath.GetEnumerator();
        }

        public int Count => _endpointPath.Count;

        public string this[int index] => _endpointPath[index];

        #endregion

        #region Equality Testing

        /// <summary>
        /// Both lists must have the same length and match element by element with ordinal
        /// case-insensitive comparison.
        /// </summary>
        public bool Equals(IReadOnlyList<string> other)
        {
            if (other == null || Count != other.Count)
            {
                return false;
            }

            for (var i = 0; i < Count; i++)
            {
                if (!this[i].Equals(other[i], StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }

            return true;
        }

        public bool Equals(IRigidPath other)
        {
            if (other == null)
            {
                return false;
            }

            var list = new List<string>(other);
            return Equals(list);
        }

        /// <summary>
        /// This is a prefix test: a#b#c contains a#b, but not a#c or b#c. Equal paths contain each
        /// other.
        /// </summary>
        public bool Contains(IRigidPath other)
        {
            if (Count < other.Count)
            {
                return false;
            }

            for (var i = 0; i < other.Count; i++)
            {
                if (!String.Equals(this[i], other[i], StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Serialization

        /// <summary>
        /// PathKey is not a DataMember, so it is rebuilt here from the deserialized segments.
        /// </summary>
        [OnDeserialized]
        private void RestoreSerialized(StreamingContext sc)
        {
            PathKey = ToKey(_endpointPath);
        }

        #endregion

        #region Equality members

        public override string ToString()
        {
            return DelimitedString();
        }

        public string DelimitedString(string delimiter = "#")
        {
            return string.Join(delimiter, _endpointPath);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is RigidPath pPath))
            {
                return false;
            }

            // Keys are already lowercased, so the comparison ignores case differences between
            // segments.
            return PathKey.Equals(pPath.PathKey, StringComparison.OrdinalIgnoreCase);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return PathKey?.GetHashCode() ?? 0;
        }

        public static bool operator ==(RigidPath left, RigidPath right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(RigidPath left, RigidPath right)
        {
            return !Equals(left, right);
        }

        #endregion

        /// <summary>
        /// For example, ["Root","Leaf"] becomes "root | leaf".
        /// </summary>
        public static string ToKey(IEnumerable<string> path)
        {
            return string.Join(PathKeyDelimiter, path.Select(x => x.ToLower()));
        }
    }
}
