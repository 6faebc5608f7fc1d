/*
 * Serializable containers for toxicological metadata. ToxicologicalProfilerExtraInfo pairs
 * category labels with lists of metadata items, and ToxicologicalProfilerExtraInfoItem forms a
 * tree of label/value entries with a display string that falls back to the label.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Toolbox.General.Objects.Profiling
{
    [Serializable]
    public class ToxicologicalProfilerExtraInfo
    {
        /// <summary>
        /// Indexed alongside CorrespondingToxInfo; nothing here keeps the two lists the same
        /// length.
        /// </summary>
        public List<string> CategoryLabels;
        public List<List<ToxicologicalProfilerExtraInfoItem>> CorrespondingToxInfo;

        public ToxicologicalProfilerExtraInfo()
        {
            CategoryLabels = new List<string>();
            CorrespondingToxInfo = new List<List<ToxicologicalProfilerExtraInfoItem>>();
        }

        /// <summary>
        /// Creates new outer lists, but the inner item lists are shared with source, so editing an
        /// inner list affects both objects.
        /// </summary>
        public ToxicologicalProfilerExtraInfo(ToxicologicalProfilerExtraInfo source)
            : this()
        {
            CategoryLabels.AddRange(source.CategoryLabels);
            CorrespondingToxInfo.AddRange(source.CorrespondingToxInfo);
        }
    }

    [Serializable]
    public sealed class ToxicologicalProfilerExtraInfoItem
    {
        private List<ToxicologicalProfilerExtraInfoItem> _children;
        public string MetadataLabel;
        public string MetadataValue;

        /// <summary>
        /// Children are copied into a new list; a null childs gives no children.
        /// </summary>
        public ToxicologicalProfilerExtraInfoItem(string label, string value, IEnumerable<ToxicologicalProfilerExtraInfoItem> childs)
        {
            MetadataLabel = label;
            MetadataValue = value;
            _children = new List<ToxicologicalProfilerExtraInfoItem>();
            if (childs != null)
                _children.AddRange(childs);
        }

        public ToxicologicalProfilerExtraInfoItem()
        {
            _children = new List<ToxicologicalProfilerExtraInfoItem>();
        }

        /// <summary>
        /// The setter replaces the list outright and accepts null.
        /// </summary>
        public List<ToxicologicalProfilerExtraInfoItem> Children { get => _children; set => _children = value; }

        public string ItemString
        {
            get
            {
                // An empty or null value falls back to the label, e.g. label "Dose" with no value
                // gives "Dose Not defined".
                return !string.IsNullOrEmpty(MetadataValue) ? MetadataValue : MetadataLabel + " Not defined";
            }
        }
    }
}
