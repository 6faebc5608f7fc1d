/*
 * String metadata with several values, and transformed variants that also carry a description. The
 * multi-value constructors pass each value through MetaDataUnifyHelper.UnifyValue for this name,
 * drop duplicates that differ only in case, and sort the rest. They then join the values with "
 * <OR> " to form the single Value text. Equals and Cover compare values ignoring case. A
 * multi-value side is checked as a set, and a plain string is checked as one value.
 */
using Toolbox.General.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General.Metadata
{
    [Serializable]
    public class MultiValueStringMetaData : MetaDText, IMultiValueStringMetaData
    {
        private readonly List<string> _values;

        [Lamar.DefaultConstructorAttribute]
        public MultiValueStringMetaData(string name, IEnumerable<string> values) : base(name, "")
        {
            // Name is already set by the base constructor, so unification can use it. Distinct
            // keeps the first spelling seen, e.g. ["b", "A", "a"] becomes ["b", "A"].
            _values = new List<string>(values.Select(x=>MetaDataUnifyHelper.UnifyValue(Name, x)).Distinct(StringComparer.InvariantCultureIgnoreCase));
            // Sorting with the default comparer makes the combined text independent of input
            // order: ["b", "A"] gives "A <OR> b", and no values give "".
            _values.Sort();
            string value = "";
            if (_values.Count > 0)
                value = _values[0];
            for (int i = 1; i < _values.Count; i++)
            {
                value += " <OR> " + _values[i];
            }
            Value = value;
        }

        public MultiValueStringMetaData(IMultiValueStringMetaData stringMd) : 
            this(stringMd.Name, stringMd.Values)
        { }

        /// <summary>
        /// Hides the base Values with the unified, sorted list.
        /// </summary>
        public new IReadOnlyList<string> Values => _values;

        public override bool Equals(IStringMetaData other)
        {
            if (other == null)
                return false;
            // A plain string is compared by the base rules.
            if (!(other is IMultiValueStringMetaData otherMl))
                return base.Equals(other);
            if (!Name.Equals(other.Name, StringComparison.InvariantCultureIgnoreCase))
                return false;
            // Equal counts plus every other value being found here decides equality, with case
            // ignored.
            if (otherMl.Values.Count != _values.Count)
                return false;
            return otherMl.Values.All(otherV => _values.Contains(otherV, StringComparer.InvariantCultureIgnoreCase));
        }

        public override bool Cover(IStringMetaData other)
        {
            if (other == null)
                return false;
            if (!Name.Equals(other.Name, StringComparison.InvariantCultureIgnoreCase))
                return false;

            if (other is IMultiValueStringMetaData otherMl)
            {
                //Check if all the valuee in the other is contained in this
                if (otherMl.Values.Count > _values.Count)
                    return false;
                return otherMl.Values.All(otherV => _values.Contains(otherV, StringComparer.InvariantCultureIgnoreCase));
            }
            else
                return _values.Contains(other.Value, StringComparer.InvariantCultureIgnoreCase);
        }
    }

    [Serializable]
    public class TransformedMetaDText : MetaDText
    {
        public readonly string
            TransformationDescription;

        public TransformedMetaDText(string name, string value, string transformationDescription) : base(name, value)
        {
            TransformationDescription = transformationDescription;
        }
    }
    [Serializable]
    public class TransformedMultiValueStringMetaData : TransformedMetaDText, IMultiValueStringMetaData
    {
        private readonly List<string> _values;

        public new IReadOnlyList<string> Values => _values;
         
        public TransformedMultiValueStringMetaData(string name, IEnumerable<string> values, string transformationDescription) :
            base(name, "", transformationDescription)
        {
            // Builds the values and Value text the same way as MultiValueStringMetaData.
            _values = new List<string>(values.Select(x => MetaDataUnifyHelper.UnifyValue(Name, x)).Distinct(StringComparer.InvariantCultureIgnoreCase));
            _values.Sort();
            string value = "";
            if (_values.Count > 0)
                value = _values[0];
            for (int i = 1; i < _values.Count; i++)
            {
                value += " <OR> " + _values[i];
            }
            Value = value;
        }

        public TransformedMultiValueStringMetaData(string name, string value, string transformationDescription, List<string> values) : base(name, value, transformationDescription)
        {
            // The given list is stored as is: it is not unified, sorted or copied, and Value is
            // taken from the argument rather than rebuilt.
            _values = values;
        }
    }
}
