/*
 * Wraps a Description together with a list of captions that fixes the order of its entries.
 * Enumeration, the count and the names follow the caption list. Lookups and every comparison are
 * passed to the wrapped Description, so they ignore order. Both the list and the description are
 * data members, serialized with reference tracking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;


namespace Toolbox.General.Metadata
{
    /// <summary>
    /// IsReference makes the serializer keep object identity, so one instance referenced twice is
    /// written once.
    /// </summary>
    [DataContract(Name = "DescriptionOrdered", IsReference = true)]
    [KnownType(typeof(List<string>))]
    public class DescriptionOrdered : IDescription, IEquatable<IDescription>
    {
        /// <summary>
        /// The Name values form the serialized contract; renaming them stops previously stored data
        /// from being read.
        /// </summary>
        [DataMember(Name = "_capptionOrder", Order = 0)]
        private List<string>? _captionOrder;

        [DataMember(Name = "_desription", Order = 1)]
        private Description? _description;

        /// <summary>
        /// Copies the description through Description's merging constructor. Reading
        /// OrderedMetadata here makes any caption that is missing from both dictionaries throw at
        /// once.
        /// </summary>
        public DescriptionOrdered(IDescription description, IReadOnlyCollection<string> captionOrder)
        {
            
            if (description.AllNames.Count() != captionOrder.Count)
            {
                throw new ArgumentException("Different count of descriptions and order");
            }
            _description = new Description(description);
            _captionOrder = new List<string>(captionOrder);
            _ = OrderedMetadata;
        }
        /// <summary>
        /// Keeps both references as given, without copying or checking them.
        /// </summary>
        public DescriptionOrdered(Description desc, List<string> captionOrder)
        {
            _description = desc;
            _captionOrder = captionOrder;
        }

        public Description Descr => _description!;
        public List<string> CaptionOrder => _captionOrder!;

        /// <summary>
        /// Lazily creates an empty Description, for example after deserialization without one.
        /// </summary>
        private Description Description
        {
            get
            {
                if (_description == null) _description = new Description();
                return _description!;
            }
        }

        /// <summary>
        /// Each caption is looked up among text entries first; a caption found in neither
        /// dictionary makes the dictionary indexer throw.
        /// </summary>
        public IEnumerable<IMetaData> OrderedMetadata
        {
            get
            {
                List<IMetaData> orderedMd = new List<IMetaData>();
                foreach (string caption in _captionOrder!)
                {
                    if (Description.StringDescription.ContainsKey(caption))
                    {
                        orderedMd.Add(Description.StringDescription[caption]);
                    }
                    else
                    {
                        orderedMd.Add(Description.ValueDescription[caption]);
                    }
                }

                return orderedMd;
            }
        }

        public IReadOnlyCollection<string> OrderedCaptions => _captionOrder ?? new List<string>();

        public IReadOnlyDictionary<string, IStringMetaData> StringDescription => Description.StringDescription;
        public IReadOnlyDictionary<string, IDataMetaData> ValueDescription => Description?.ValueDescription;
        public IEnumerable<IMetaData> AllMetaData => OrderedMetadata;
        public bool IsEmpty()
        {
            return Description.IsEmpty();
        }

        /// <summary>
        /// The count comes from the caption list, not from the wrapped description.
        /// </summary>
        public int MetaDataCount => _captionOrder!.Count;
     
        public IDescription Intersect(IDescription other)
        {
            return Description.Intersect(other);
        }

        public IDescription Coverage(IDescription other)
        {
            return Description.Coverage(other);    
        }

        public bool Covers(IDescription other)
        {
            return Description.Covers(other);
        }

        public bool Satisfied(IDescription other)
        {
            return Description.Satisfied(other);
        }
        public bool Contains(IDescription other)
        {
            return Description.Contains(other);
        }

        public IEnumerable<string> AllNames => OrderedCaptions;


        /// <summary>
        /// Ignores order: the same entries in a different caption order are equal.
        /// </summary>
        public bool Equals(IDescription? other)
        {
            if (other == null)
            {
                return false;
            }

            var allMd = AllMetaData.ToList();
            var otherMd = other.AllMetaData.ToList();

            if (allMd.Count != otherMd.Count)
            {
                return false;
            }

            return allMd.All(mMd => otherMd.Any(oMd => oMd.Equals(mMd)));
        }

        public override string ToString()
        {
            var enumerable = OrderedMetadata.Select(x => x.ToString());

            // Joins entries in caption order with a backslash, whereas Description uses "#".
            return string.Join(@"\",enumerable);
        }
    }
}
