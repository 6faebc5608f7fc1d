/*
 * Holds one text metadata condition: a metadata name and the values it accepts, each value paired
 * with how it is matched, either as an equal value or as contained text. The constructors fill the
 * list in three ways: leave it empty, add one equal-match value, or copy the items of a given
 * list.
 */
using System.Collections.Generic;

namespace RENDALOR.Queries.Definitions.DataQuery
{
    public enum StringQualifierType
    {
        Equal,
        CONTAINS
    }

    /// <summary>One accepted text value.</summary>
    public class TextQueryItem
    {
        public TextQueryItem(string label, StringQualifierType qualifier)
        {
            Label = label;
            Qualifier = qualifier;
        }

        public string Label { get; set; }

        public StringQualifierType Qualifier { get; set; }
    }

    /// <summary>Text metadata <see cref="Name"/> with any of the <see cref="Values"/>.</summary>
    public class TextQuery
    {
        public TextQuery(string name)
        {
            Name = name;
        }

        /// <summary>Metadata <paramref name="name"/> equal to <paramref name="value"/>.</summary>
        public TextQuery(string name, string value) : this(name)
        {
            // The single value is always wrapped as an equality match, never as a containment
            // match.
            AddValue(new TextQueryItem(value, StringQualifierType.Equal));
        }

        public TextQuery(List<TextQueryItem> values, string name) : this(name)
        {
            // AddRange copies the items into the list made by the property initializer, so later
            // changes to the caller's list do not reach Values.
            Values.AddRange(values);
        }

        public string Name { get; set; }

        public List<TextQueryItem> Values { get; set; } = new List<TextQueryItem>();

        public void AddValue(TextQueryItem item)
        {
            Values.Add(item);
        }
    }
}
