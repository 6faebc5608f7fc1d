/*
 * Keeps a set of named metadata entries, with text entries and numeric entries in two dictionaries
 * that are created only when needed and match names case-insensitively. When a name is added
 * again, the new value is merged into the existing entry: text values become multi-value entries,
 * and numeric values become ranges or single means. Set methods compare whole descriptions either
 * by equality or by the entries' own Cover test. For data-contract serialization, the dictionaries
 * are first copied into two lists. After deserialization, the dictionaries are rebuilt from those
 * lists, because the dictionaries themselves are not data members.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using RENDALOR.Math.Base;

using Toolbox.General.Data;
using Toolbox.General.MetaDataLibrary;

namespace Toolbox.General.Metadata
{
	/// <summary>
	/// Class to deal with multiple MetaData elements
	/// </summary>
	[DataContract]
    [KnownType(typeof(MeasuredData))]
    [KnownType(typeof(Duration))]
    [KnownType(typeof(MetaDText))]
	[KnownType(typeof(MultiValueStringMetaData))]
	[KnownType(typeof(TransformedMetaDText))]
	public class Description : IDescription, IEquatable<IDescription>
	{
		public Description() { }
		/// <summary>
		/// Stores the given lists as the persisted state and builds the dictionaries from them. A
		/// name that repeats, ignoring case, makes Dictionary.Add throw instead of being merged.
		/// </summary>
		public Description(List<MetaDText> strMetaData, List<MeasuredData> numMetaData)
		{
			_persistStrMetaData = strMetaData;
			_persistNumMetaData = numMetaData;
			RestoreStrMetaData();
			RestoreNumMetaData();
		}
		/// <summary>
		/// Unlike the list constructor, this one adds every entry through the merging Add methods.
		/// Duplicate names are therefore combined rather than rejected.
		/// </summary>
		public Description(IEnumerable<IStringMetaData>? metadataText, IEnumerable<IDataMetaData>? descriptors)
		{
			if (metadataText != null)
			{
				foreach (IStringMetaData txt in metadataText) { AddStringMetaData(txt); }
			}
			if (descriptors != null)
			{
				foreach (IDataMetaData num in descriptors) { AddNumericalMetaData(num); }
			}
		}
		/// <summary>
		/// Copies another description's values through the merging constructor, so numeric names
		/// come out with a capitalized first letter.
		/// </summary>
		public Description(IDescription description) : this(description.StringDescription.Values, description.ValueDescription.Values) { }

		/// <summary>
		/// A dictionary that was never created falls back to the shared empty instance, so callers
		/// never get null.
		/// </summary>
		public IReadOnlyDictionary<string, IStringMetaData> StringDescription => _stringMetadata ?? EmptyDescription.StringDescription;
        public IReadOnlyDictionary<string, IDataMetaData> ValueDescription => _dataMetaData ?? EmptyDescription.ValueDescription;

		/// <summary>
		/// Text entries come first, followed by numeric entries, and a new list is built on every
		/// read.
		/// </summary>
		public IEnumerable<IMetaData> AllMetaData
		{
			get
			{
				List<IMetaData> all = new List<IMetaData>();
				if (_stringMetadata != null) { all.AddRange(_stringMetadata.Values); }
				if (_dataMetaData != null) { all.AddRange(_dataMetaData.Values); }

				return all;
			}
		}

		public bool IsEmpty() { return MetaDataCount == 0; }

		public int MetaDataCount
		{
            get
            {
				return (_stringMetadata?.Count ?? 0) + (_dataMetaData?.Count ?? 0);

			}
		}

		/// <summary>
		/// Keeps only those of this description's entries that are equal to some entry of the
		/// other; the result is built through the merging constructor.
		/// </summary>
		public IDescription Intersect(IDescription other)
		{
			IEnumerable < IStringMetaData > str = StringDescription.Values.Where(myS => other.StringDescription.Values.Any(x=>x.Equals(myS)));
			IEnumerable<IDataMetaData> num = ValueDescription.Values.Where(myN => other.ValueDescription.Values.Any(x=> x.Equals(myN)));

			return new Description(str, num);
		}

		/// <summary>
		/// Keeps this description's entries that cover at least one entry of the other, even if
		/// some of the other's entries remain uncovered.
		/// </summary>
		public IDescription Coverage(IDescription other)
        {
			IEnumerable<IStringMetaData> str = StringDescription.Values.Where(myStr => other.StringDescription.Values.Any(myStr.Cover));
			IEnumerable<IDataMetaData> num = ValueDescription.Values.Where(myN => other.ValueDescription.Values.Any(myN.Cover));

			return new Description(str, num);
		}
        /// <summary>
        /// True when every entry of the other is covered by one of this description's entries. The
        /// count checks reject early: for example, two text entries here cannot cover three there.
        /// </summary>
        public bool Covers(IDescription other)
		{
            if (StringDescription.Count < other.StringDescription.Count)
            {
                return false;
            }
			if (ValueDescription.Count < other.ValueDescription.Count)
			{
				return false;
			}
			return other.StringDescription.Values.All(otherStrMd => StringDescription.Values.Any(myStr => myStr.Cover(otherStrMd))) &&
				other.ValueDescription.Values.All(otherDataMd => ValueDescription.Values.Any(myStr => myStr.Cover(otherDataMd)));

		}
        /// <summary>
        /// This is the mirror of Covers: every entry here must cover some entry of the other, and
        /// this description may not have more entries of either kind.
        /// </summary>
        public bool Satisfied(IDescription other)
		{
			if (StringDescription.Count > other.StringDescription.Count)
			{
				return false;
			}
			if (ValueDescription.Count > other.ValueDescription.Count)
			{
				return false;
			}
			return StringDescription.Values.All(myStr => other.StringDescription.Values.Any(myStr.Cover)) &&
				ValueDescription.Values.All(myData=> other.ValueDescription.Values.Any(myData.Cover));
		}
		/// <summary>
		/// Works like Covers, but each of the other's entries needs an exactly equal counterpart
		/// here.
		/// </summary>
		public bool Contains(IDescription other)
		{
			List<IStringMetaData> myStringMetadata = StringDescription.Values.ToList();
			List<IStringMetaData> otherStringMetadata = other.StringDescription.Values.ToList();
			if (otherStringMetadata.Count > myStringMetadata.Count) { return false; }

			List<IDataMetaData> myNumMetadata = ValueDescription.Values.ToList();
			List<IDataMetaData> otherNumMetadata = other.ValueDescription.Values.ToList();
			if (otherNumMetadata.Count > myNumMetadata.Count) { return false; }


			if (otherStringMetadata.Any(otherStr => myStringMetadata.Any(x => x.Equals(otherStr)) == false))
			{
				return false;
			}

			// check for numeric data
			if (otherNumMetadata.Any(otherStr => myNumMetadata.Any(x => x.Equals(otherStr)) == false))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// A name used for both a text entry and a numeric entry appears twice.
		/// </summary>
		public IEnumerable<string> AllNames
		{
			get
			{
				List<string> names = new List<string>();
				if (_stringMetadata != null)
				{
					names.AddRange(_stringMetadata.Keys);
				}

				if (_dataMetaData != null)
				{
					names.AddRange(_dataMetaData.Keys);
				}

				return names;
			}
		}

		/// <summary>
		/// The shared empty instance is given real, empty dictionaries. Without CreateObjects, its
		/// StringDescription would fall back to itself and recurse endlessly.
		/// </summary>
		private static readonly Lazy<Description> LazyDesc = new Lazy<Description>(() =>
		{
			Description desc = new Description();
			desc.CreateObjects();
			return desc;
		});

		/// <summary>
		/// This is one instance shared by every caller, including any Description whose
		/// dictionaries are null.
		/// </summary>
		public static IDescription EmptyDescription => LazyDesc.Value;

		/// <summary>
		/// This is the working store; only the persist lists below are serialized.
		/// </summary>
		private Dictionary<string, IDataMetaData>? _dataMetaData = null;

		[DataMember(Name = "NumericMetadata")]
		private List<MeasuredData>? _persistNumMetaData;

		[DataMember(Name = "StringMetadata")]
		private List<MetaDText>? _persistStrMetaData;

		private Dictionary<string, IStringMetaData>? _stringMetadata = null;

		/// <summary>
		/// Rebuilds the list from the dictionary on every read, and returns null when there are no
		/// text entries.
		/// </summary>
		public List<MetaDText>? StrMetaDataToPersist
		{
			get
			{
				PrepareStrMetaData();
				return _persistStrMetaData;
			}
		}

		public List<MeasuredData>? NumMetaDataToPersist
		{
			get
			{
				PrepareNumMetaData();
				return _persistNumMetaData;
			}
		}
		/// <summary>
		/// Runs before data-contract serialization writes the persist lists, so that they match the
		/// dictionaries at that moment.
		/// </summary>
		[OnSerializing]
		private void PrepareSerialization(StreamingContext sc)
		{
			PrepareStrMetaData();
			PrepareNumMetaData();
		}

		/// <summary>
		/// Data-contract deserialization fills only the lists and does not run a constructor, so
		/// the dictionaries stay null until this rebuild.
		/// </summary>
		[OnDeserialized]
		private void RestoreSerialized(StreamingContext sc)
		{
			RestoreStrMetaData();
			RestoreNumMetaData();
		}

		private void PrepareStrMetaData()
		{
			// With no entries, the list is set to null and nothing is written.
			_persistStrMetaData = _stringMetadata?.Count > 0 ? _stringMetadata.Values.Select(MetaDText.GetNewTextMetaData).ToList() : null;
		}
		private void PrepareNumMetaData()
		{
			_persistNumMetaData = _dataMetaData?.Count > 0 ? _dataMetaData.Values.Select(d => new MeasuredData(d)).ToList() : null;
		}
		/// <summary>
		/// A null list leaves the current dictionary as it is; duplicate names in the list throw.
		/// </summary>
		private void RestoreStrMetaData()
		{
			if (_persistStrMetaData != null)
			{
				_stringMetadata = CreateStrMdDic();
				foreach (MetaDText text in _persistStrMetaData) { _stringMetadata.Add(text.Name, text); }
			}
		}
		private void RestoreNumMetaData()
		{
			if (_persistNumMetaData != null)
			{
				_dataMetaData = CreateNumMdDic();
				foreach (MeasuredData num in _persistNumMetaData) { _dataMetaData.Add(num.Name, num); }
			}
		}

		/// <summary>
		/// Both dictionaries ignore case with the invariant culture, so "Temp" and "temp" refer to
		/// one entry.
		/// </summary>
		private static Dictionary<string, IStringMetaData> CreateStrMdDic() { return new Dictionary<string, IStringMetaData>(StringComparer.InvariantCultureIgnoreCase); }
		private static Dictionary<string, IDataMetaData> CreateNumMdDic() { return new Dictionary<string, IDataMetaData>(StringComparer.InvariantCultureIgnoreCase); }

		/// <summary>
		/// Overwrites any existing entry of that name without merging, unlike AddStringMetaData.
		/// </summary>
		public void ReplaceStringMetaData(IStringMetaData stringMetaData)
		{
			if (_stringMetadata == null)
			{
				_stringMetadata = CreateStrMdDic();
			}
			_stringMetadata[stringMetaData.Name] = stringMetaData;
		}

		public void ReplaceNumMetaData(IDataMetaData numMetaData)
		{
			if (_dataMetaData == null)
			{
				_dataMetaData = CreateNumMdDic();
			}
			_dataMetaData[numMetaData.Name] = numMetaData;
		}

		private void CreateObjects()
		{
			_dataMetaData = CreateNumMdDic();
			_stringMetadata = CreateStrMdDic();
		}

		/// <summary>
		/// Widens the existing range to include the new data. A scalar counts as a range from its
		/// value to the same value.
		/// </summary>
		private void MergeData(IData data1, IData data2, out double? mean, out double? min, out double? max)
		{
			mean = null;
			// MinValue or MaxValue is used when present; otherwise a scalar's single Value is
			// used.
			min = data1.MinValue ?? (data1 as IScalarData)?.Value;
			max = data1.MaxValue ?? (data1 as IScalarData)?.Value;
			double? otherMin = data2.MinValue ?? (data2 as IScalarData)?.Value;
			// A null otherMin fails the lifted comparison, so a known min is kept.
			if (!min.HasValue || min > otherMin)
			{
				min = otherMin;
			}
			double? otherMax = data2.MaxValue ?? (data2 as IScalarData)?.Value;
			if (!max.HasValue || max < otherMax)
			{
				max = otherMax;
			}
			// If either bound is unknown, mean stays null and the merged result keeps only the
			// bounds that are known.
			if (!min.HasValue || !max.HasValue)
			{
				return;
			}

			// Equal bounds collapse into one value: for example, 5 merged with 5 gives mean 5 and
			// no min or max. By contrast, 5 merged with the range 3..8 gives min 3, max 8 and a
			// null mean.
			if (MathBase.EqualValues(min!.Value, max!.Value))
			{
				mean = (min.Value + max.Value) / 2.0;
				min = null;
				max = null;
			}
		}

		/// <summary>
		/// The text check runs first, so an object that implements both interfaces is stored as
		/// text.
		/// </summary>
		public void AddMetaData(IMetaData metaData)
		{
			if (metaData is IStringMetaData stringMetaData)
			{
				AddStringMetaData(stringMetaData);
			}
			else if (metaData is IDataMetaData dataMetaData)
			{
				AddNumericalMetaData(dataMetaData);
			}
			else
			{
				throw new ArgumentException("Unknown metadata type: " + metaData);
			}
		}
		/// <summary>
		/// Adds a numeric entry or merges it into the entry with the same name.
		/// </summary>
		public void AddNumericalMetaData(IDataMetaData data)
		{
			if (_dataMetaData == null) _dataMetaData = CreateNumMdDic();

			string metadataCaption = data.Name;
			// Upper-cases the first letter, so "length" is stored under "Length". The length check
			// guards against an empty name.
			if (data.Name.Length > 0)
			{
				char first = char.ToUpper(data.Name[0]);
				metadataCaption = first + data.Name.Substring(1);
			}
			// If the existing entry already covers the new data, nothing changes.
			if (_dataMetaData.TryGetValue(metadataCaption, out IDataMetaData? md))
			{
				if (md.Cover(data))
				{
					return;
				}
				IData updated = data;
				// The new data is converted into the existing unit before merging. If the
				// conversion returns null, the new value is dropped.
				if (Equals(data.Unit, md.Unit) == false) // convert data
				{
					updated = data.ConvertData(md.Unit, String.Empty);
				}

				if (updated == null)
				{
					return;
				}

				MergeData(md, updated, out double? mean, out double? min, out double? max);

				// The merged entry is rebuilt in the existing unit, with every qualifier reset to
				// None.
				_dataMetaData[metadataCaption] = new MeasuredData(metadataCaption, new ToolboxData(mean, DataQualifier.None, md.Unit, min,DataQualifier.None, max, DataQualifier.None));
			}
			else
			{
				_dataMetaData.Add(metadataCaption, data);
			}
		}

		public void AddNumericalMetaData(string metaDataLabel, IData data)
		{
			MeasuredData metadata = new MeasuredData(metaDataLabel, data);
			AddNumericalMetaData(metadata);
		}


		/// <summary>
		/// Merges text values by name. For example, an existing "red" plus a new "Blue" becomes a
		/// multi-value entry {red, Blue}; adding "RED" after that changes nothing.
		/// </summary>
		public void AddStringMetaData(IStringMetaData data)
		{
			if (_stringMetadata == null)
			{
				_stringMetadata = CreateStrMdDic();
				_stringMetadata.Add(data.Name, data);
				return;
			}

			if (_stringMetadata.TryGetValue(data.Name, out IStringMetaData? existing) == false)
			{
				// metadata doesn't exist
				_stringMetadata.Add(data.Name, data);
				return;
			}
		
			// metadata exists

			if (existing is IMultiValueStringMetaData existingMultiV)
			{
				// The set ignores case, so values that differ only in case count once.
				HashSet<string> values = new HashSet<string>(existingMultiV.Values, StringComparer.InvariantCultureIgnoreCase);
				if (data is IMultiValueStringMetaData newMultV)
				{
					values.UnionWith(newMultV.Values);
				}
				else
				{
					values.Add(data.Value);
				}

				// An unchanged count means that no new value was added, so the existing entry is
				// kept.
				if (existingMultiV.Values.Count == values.Count)
				{
					return;
				}
				_stringMetadata[data.Name] = new MultiValueStringMetaData(data.Name, values);

			}
			else if (data is IMultiValueStringMetaData newMultiV)
			{
				// The existing single value is added into the new multi-value set.
				HashSet<string> values = new HashSet<string>(newMultiV.Values, StringComparer.InvariantCultureIgnoreCase)
				{
					existing.Value
				}; 

				_stringMetadata[data.Name] = new MultiValueStringMetaData(data.Name, values);
			}
			else if (existing.Value.Equals(data.Value, StringComparison.InvariantCultureIgnoreCase))
			{
				return;
			}
			else
			{
				// Two distinct single values become one two-value entry.
				_stringMetadata[data.Name] = new MultiValueStringMetaData(data.Name, new[] { existing.Value, data.Value });
			}
		}

		/// <summary>
		/// Returns the object that was built, which may differ from the merged entry actually
		/// stored.
		/// </summary>
		public IStringMetaData? AddStringMetaData(string metadataLabel, string metaDataValue, ToolboxMetaDataLibrary? library = null)
		{
			// A null value adds nothing and returns null.
			if (metaDataValue == null) return null;

			MetaDText? text;

			if (library!=null)
			{
				text = new MetaDText(metadataLabel, metaDataValue, library);
			}
			else 
			{
				// Without a library, "<OR>" separates values, and empty pieces are dropped:
				// "a<OR>b" becomes the two values a and b.
				text = metaDataValue.Contains("<OR>")? new MultiValueStringMetaData(metadataLabel, metaDataValue.Split(new[] { "<OR>" }, StringSplitOptions.RemoveEmptyEntries)):
					new MetaDText(metadataLabel, metaDataValue);
			}
			AddStringMetaData(text);
			return text;
		}

		/// <summary>
		/// Null or empty input adds nothing.
		/// </summary>
		public void AddStringMetaData(string metadataLabel, IEnumerable<string>? metaDataValues)
		{
			if (metaDataValues != null)
			{
				string[] text = metaDataValues as string[] ?? metaDataValues.ToArray();
				if (text.Any() == false)
				{
					return;
				}
				// A single value goes through the string overload, so "<OR>" splitting still
				// applies.
				if (text.Length == 1)
				{
					AddStringMetaData(metadataLabel, text[0]);
					return;
				}
				MultiValueStringMetaData? data = new MultiValueStringMetaData(metadataLabel, text);
				AddStringMetaData(data);
			}
		}

		/// <summary>
		/// After clearing, both properties fall back to the shared empty instance.
		/// </summary>
		public void Clear()
		{
			_dataMetaData = null;
			_stringMetadata = null;
		}

		/// <summary>
		/// Text entries are checked first, so a name used by both kinds loses only its text entry.
		/// The null-forgiving operators hold because the empty fallback never contains the key.
		/// </summary>
		public void RemoveDescription(string caption)
		{
			if (StringDescription.ContainsKey(caption))
			{
				_stringMetadata!.Remove(caption);
			}
			else if (ValueDescription.ContainsKey(caption))
			{
				_dataMetaData!.Remove(caption);
			}
		}
		public override string ToString()
		{
			return String.Join("#", AllMetaData);
		}

		/// <summary>
		/// Merges every entry of the other description through the Add methods.
		/// </summary>
		public void AppendDescription(IDescription other)
        {
			foreach (string key in other.StringDescription.Keys)
			{ AddStringMetaData(other.StringDescription[key]); }
			foreach (string key in other.ValueDescription.Keys)
			{ AddNumericalMetaData(other.ValueDescription[key]); }
		}

		/// <summary>
		/// Existing names are replaced outright without merging; only new names pass through the
		/// merging Add methods.
		/// </summary>
		public void AddOrUpdate(IDescription other)
        {
			foreach (var MetaData in other.StringDescription)
            {
				if(StringDescription.ContainsKey(MetaData.Key))
                {
					_stringMetadata![MetaData.Key] = MetaData.Value;
					continue;
                }

				AddStringMetaData(MetaData.Value);
            }
			foreach (var MetaData in other.ValueDescription)
			{
				if (ValueDescription.ContainsKey(MetaData.Key))
				{
					_dataMetaData![MetaData.Key] = MetaData.Value;
					continue;
				}
				AddNumericalMetaData(MetaData.Value);
			}
		}

        /// <summary>
        /// Counts must match, and each entry here needs an equal entry in the other. Order is
        /// ignored.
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
    }
}
