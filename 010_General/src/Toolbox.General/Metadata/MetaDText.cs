/*
 * Holds one name/text-value pair of metadata whose name and value are normalised on construction,
 * either by MetaDataUnifyHelper or by a given ToolboxMetaDataLibrary. Equality ignores case in
 * both name and value. Sorting goes by type order, then name, then value, each compared ordinally
 * and so case-sensitively. GetNewTextMetaData copies any string metadata, keeping multi-value ones
 * multi-value.
 */
using System;
using Toolbox.General.Helper;
using Toolbox.General.MetaDataLibrary;

namespace Toolbox.General.Metadata
{
    /// <summary>Text metadata: a name with a text value.</summary>
    [Serializable]
    public class MetaDText : IStringMetaData
    {
        public MetaDText(string name, string value)
        {
            Name = MetaDataUnifyHelper.UnifyCaption(name);
            // The value is unified with the raw name passed in, not with the unified Name set
            // above.
            Value = MetaDataUnifyHelper.UnifyValue(name, value);
        }

        /// <summary>Creates the metadata with its value unified by the <paramref name="library"/>.</summary>
        public MetaDText(string name, string value, ToolboxMetaDataLibrary library)
        {
            Name = MetaDataUnifyHelper.UnifyCaption(name);
            Value = library.UnifyValue(name, value);
        }

        public string Name { get; }

        /// <summary>
        /// Subclasses may replace the value after construction; Name cannot change.
        /// </summary>
        public string Value { get; protected set; }

        public bool IsArtificial => false;

        public int TypeOrder => MetaDataSortOrder.StrinMetaDataOrder;

        public virtual bool Equals(IStringMetaData other)
        {
            if (other == null)
            {
                return false;
            }

            return Name.Equals(other.Name, StringComparison.InvariantCultureIgnoreCase) &&
                   Value.Equals(other.Value, StringComparison.InvariantCultureIgnoreCase);
        }

        public virtual bool Cover(IStringMetaData other)
        {
            // Derived types may widen what counts as covered; here it is plain equality.
            return Equals(other);
        }

        public bool Equals(IMetaData other)
        {
            // Metadata that isn't string metadata is never equal to this one.
            return other is IStringMetaData otherStr && Equals(otherStr);
        }

        public int CompareTo(IMetaData other)
        {
            //Sorting: first the type, then the name, then the value
            var mdCompare = TypeOrder.CompareTo(other.TypeOrder);
            if (mdCompare != 0)
            {
                return mdCompare;
            }

            mdCompare = String.Compare(Name, other.Name, StringComparison.Ordinal);
            // With equal names and non-string metadata this returns 0, since there is no value to
            // compare; the same type order and name then sort together.
            if (mdCompare != 0 || !(other is IStringMetaData otherStr))
            {
                return mdCompare;
            }

            return String.Compare(Value, otherStr.Value, StringComparison.Ordinal);
        }

        /// <summary>Copies <paramref name="stringMd"/> into a <see cref="MetaDText"/> (a multi-value one stays multi-value).</summary>
        public static MetaDText GetNewTextMetaData(IStringMetaData stringMd)
        {
            if (stringMd is IMultiValueStringMetaData multiValue)
            {
                return new MultiValueStringMetaData(multiValue);
            }

            return new MetaDText(stringMd.Name, stringMd.Value);
        }

        public override string ToString()
        {
            // Gives, for example, Reliability=1 for that name and value.
            return Name + "=" + Value;
        }
    }
}
