/*
 * Numeric metadata: a named parameter with measured data from ToolboxData. It sorts after the
 * metadata type order, then by name, then by data. Two instances are equal when their names match
 * ordinally and their data are equal. It covers another one when the names match ignoring case and
 * this range contains the other's data. A process-wide table keyed by metadata name and caption
 * hands back the first instance registered for each pair. This makes callers that register the
 * same name and caption share one object.
 */
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;
using Toolbox.General.Helper;
using System;
using System.Collections.Concurrent;

namespace Toolbox.General.Metadata
{
    [global::System.Serializable()]
    public class MeasuredData : ToolboxData, IDataMetaData, IData, IScalarData, ICloneable, IMetaData, INamedField, IEquatable<IMetaData>, IComparable<IMetaData>,
       IEquatable<IDataMetaData>
    {
        public MeasuredData(string parameter, IUnitInfo unit) : base(unit)
        {
            Parameter = parameter;
        }

        public MeasuredData(IScalarData sData) : base(sData)
        {
        }

        public MeasuredData(IDataMetaData mData) : base(mData)
        {
            Parameter = mData.Name;
        }

        /// <summary>
        /// Can not use usual unification as it is used on
        /// caption on column level ("DNEL") and mdata names
        /// on values cells level ("Short-term local effects)
        /// </summary>
        private static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, IDataMetaData>> UnifyDictionary = new ConcurrentDictionary<string, ConcurrentDictionary<string,IDataMetaData>>();
        public static IDataMetaData UnifyInstanceByCaption(string caption, IDataMetaData dataMd, out string existingCaption)
        {
            // The outer key is the metadata name; a null name throws ArgumentNullException.
            var innerDictionary = UnifyDictionary.GetOrAdd(dataMd.Name, dn => new ConcurrentDictionary<string, IDataMetaData>());

            string existingStr = string.Empty;
            // On first use of a caption the given dataMd is stored; on later calls the update
            // delegate returns the stored value, so the first instance wins. For example,
            // registering ("DNEL", md1) and then ("DNEL", md2) with the same name returns md1 both
            // times.
            var res = innerDictionary.AddOrUpdate(caption, s => { existingStr = s; return dataMd; }, (s, data) => {
                existingStr = s; 
                return data;
            });
            existingCaption = existingStr;
            return res;
        }

        public MeasuredData()
        { }

        public MeasuredData(string caption, IData data) : base(data)
        {
            // The caption is normalized before becoming the parameter name.
            Parameter = MetaDataUnifyHelper.UnifyCaption(caption);
        }

        string _parameter;

        public string Parameter 
        {
            get 
            {
                return _parameter; 
            }
            set
            {
                _parameter = value; 
            }
        }

        #region IMetaData

        /// <summary>
        /// other must not be null.
        /// </summary>
        public int CompareTo(IMetaData other)
        {
            //Sorting: first the type..
            var mdCompare = this.TypeOrder.CompareTo(other.TypeOrder);
            if (mdCompare != 0)
                return mdCompare;
            //Then the name
            mdCompare = String.Compare(this.Name, other.Name, StringComparison.Ordinal);
            if (mdCompare != 0)
                return mdCompare;
            // When other is not IDataMetaData, mdCompare is zero here, so equal type order and
            // name count as equal.
            if (!(other is IDataMetaData otherDataMd))
                return mdCompare;
            return ToolboxGeneralDataTools.CompareData(this, otherDataMd, String.Empty);
        }

        /// <summary>
        /// Fixed position of numeric metadata in the ordering used by CompareTo.
        /// </summary>
        public int TypeOrder => MetaDataSortOrder.NumMetaDataOrder;

        public bool Equals(IMetaData other)
        {
            // Only MeasuredData instances can be equal; other metadata kinds return false.
            return (other is MeasuredData) && Equals((IDataMetaData)other);
        }


        public string Name
        {
            get
            {
                return this.Parameter;
            }
        }
        #endregion

        #region IDataMetaData:

        public bool Equals(IDataMetaData other)
        {
            if (other == null)
                return false;
            // Names are compared ordinally here, unlike Cover, which ignores case.
            if (!String.Equals(this.Name, other.Name, StringComparison.Ordinal))
                return false;
            return ToolboxGeneralDataTools.EqualData(this, other, String.Empty);
        }

        public bool Cover(IDataMetaData other)
        {
            if (!this.Name.Equals(other.Name, StringComparison.InvariantCultureIgnoreCase))
                return false;
            // Containment follows the ranges checked by ToolboxGeneralDataTools.RangeContains, so
            // it does not need to be symmetric.
            return ToolboxGeneralDataTools.RangeContains(this, other, String.Empty);
        }

        public static MeasuredData GetNewNumMetadata(IDataMetaData mData)
        {
            return new MeasuredData(mData);
        }

        #endregion

        #region Object

        public override object Clone()
        {
            return new MeasuredData(this);
        }



        public override void Clear()
        {
            base.Clear();
            // Resets the name together with the data.
            this.Parameter = String.Empty;
        }

        public override string ToString()
        {
            return this.Parameter + "=" + base.ToString();
        }

        public override int GetHashCode()
        {
            // Uses only Parameter, which stays consistent with Equals because equal instances have
            // ordinally equal names.
            return this.Parameter.GetHashCode();
        }

        #endregion Object
    }
}
