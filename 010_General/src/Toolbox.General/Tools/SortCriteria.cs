/*
 * Describes one grouping key for sorting data (a custom name, a unit or a unit family) along with
 * counts of chemicals and data points, and formats itself for display. The family object itself is
 * not serialized; its invariant code is stored instead. The code is written just before
 * serialization and turned back into a family through the container's IFamilyGroup service, either
 * after deserialization or in the code-based constructor.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using RENDALOR.UoM.Interfaces;
using Lamar;
using RENDALOR.StructureMap2;

namespace Toolbox.General.Tools
{
    [Serializable]
    public class SortCriteria
    {
        public SortCriteria()
        {
        }
        
        public SortCriteria(int numberOfChems, int numberOfData)
        {
            ChemicalsCount = numberOfChems;
            DataCount = numberOfData;
        }

        public SortCriteria(string name, int numberOfChems, int numberOfData): this (numberOfChems, numberOfData)
        {
            CustomCriteria = name;
        }

        public SortCriteria(IUnitInfo unit, int numberOfChems, int numberOfData) : this(numberOfChems, numberOfData)
        {
            _unit = new SerializableUnitInfo(unit);
        }

        public SortCriteria(IUnitFamily family, int numberOfChems, int numberOfData) : this(numberOfChems, numberOfData)
        {
            _family = family;
        }

        /// <summary>
        /// No counts are set here, so ChemicalsCount and DataCount stay 0, and a null code leaves
        /// the family null.
        /// </summary>
        public SortCriteria(string familyInvCode, SerializableUnitInfo unit)
        {
            _familyInvCode = familyInvCode;
            if (_familyInvCode != null)
            {
                IFamilyGroup uomService = StructureMapContainer.Container.GetInstance<IFamilyGroup>();
                _family = uomService.FamilyByInvCode(_familyInvCode);
            }

            _unit = unit;
        }

        public string CustomCriteria { get; set; }


        /// <summary>
        /// Excluded from serialization; _familyInvCode carries it across and is used to look it up
        /// again.
        /// </summary>
        [NonSerializedAttribute] private IUnitFamily _family;
        [DataMember(Name= "_family")] private string _familyInvCode;

        public string FamilyInvCode
        {
            get
            {
                // Returns null whenever the family object is missing, even if a code is stored,
                // and refreshes the stored code as a side effect.
                if (_family != null)
                {
                    return _familyInvCode = _family.InvCode;
                }

                return null;
            }
        }
        
        public IUnitFamily Family => _family;

        [DataMember(Name = "_unitInfo")] private SerializableUnitInfo _unit;

        public IUnitInfo Unit
        {
            get
            {
                if (_unit == null)
                {
                    return null;
                }

                return _unit.Unit;
            }
        }

        public SerializableUnitInfo SerUnit => _unit;

        /// <summary>
        /// True whenever a unit is stored, regardless of any family; ToString then shows the unit
        /// rather than the family.
        /// </summary>
        public bool IsContinuousUnit => _unit != null;

        [OnSerializing()]
        private void PrepareForSerialization(StreamingContext sc)
        {
            if (_family != null)
            {
                // Refreshes the code from the family, since only the code is written out.
                _familyInvCode = _family.InvCode;
            }
        }

        [OnDeserialized()]
        private void CompleteDeserialization(StreamingContext sc)
        {
            if (_familyInvCode != null)
            {
                // Requires the container to provide IFamilyGroup at the moment deserialization
                // completes.
                IFamilyGroup uomService = StructureMapContainer.Container.GetInstance<IFamilyGroup>();
                _family = uomService.FamilyByInvCode(_familyInvCode);
            }
        }

        public int ChemicalsCount { get; set; }
        public int DataCount { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(CustomCriteria))
            {
                sb.Append(CustomCriteria);
            }
            else
            {
                // Priority is a non-empty CustomCriteria, then the unit's family name and unit,
                // then the family name or empty text. Example: a family named "Length" with 12
                // chemicals and 30 data gives "Length [Ch 12/data 30]".
                sb.Append(IsContinuousUnit ? string.Format("{0} ({1})", _unit.Unit.Family.Name, _unit.Unit.Unit) : $"{Family?.Name}");
            }

            sb.Append($" [Ch {ChemicalsCount}/data {DataCount}]");
            return sb.ToString();

        }
    }
}
