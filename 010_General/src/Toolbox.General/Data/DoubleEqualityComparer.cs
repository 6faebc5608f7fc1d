using System;
using System.Collections.Generic;

namespace Toolbox.General.Data
{
    /// <summary>Compares doubles that differ by no more than an epsilon as equal.</summary>
    public class DoubleEqualityComparer : IEqualityComparer<double>, IComparer<double>
    {
        private readonly double _epsilon;

        public DoubleEqualityComparer(double epsilon)
        {
            _epsilon = epsilon;
        }

        public bool Equals(double x, double y)
        {
            return Math.Abs(x - y) <= _epsilon;
        }

        /// <summary>Values within epsilon of each other must share a hash code, so all do.</summary>
        public int GetHashCode(double obj)
        {
            return 0;
        }

        public int Compare(double x, double y)
        {
            return Equals(x, y) ? 0 : x.CompareTo(y);
        }
    }
}
