/*
 * Holds labelled text and numeric metadata lists, copied from the constructor inputs and exposed
 * read-only.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General.EndpointTree.Statistic;

[Serializable]
public class MetaDataCollection
{
    public IReadOnlyList<MetaDataTextValues> Text => _text;
    public IReadOnlyList<MetaDataNumericalValues> Numerical => _numerical;
    private List<MetaDataTextValues> _text;
    private List<MetaDataNumericalValues> _numerical;
    /// <summary>
    /// Both sequences are copied with `ToList`, so later changes to the sources are not seen, and a
    /// null argument throws.
    /// </summary>
    public MetaDataCollection(IEnumerable<MetaDataTextValues> textValue, IEnumerable<MetaDataNumericalValues> numericalValue)
    {
        _text = textValue.ToList();
        _numerical = numericalValue.ToList();
    }
    /// <summary>
    /// Uses the first entry whose label matches exactly. Later entries with the same label are
    /// ignored, and an unknown label yields an empty sequence.
    /// </summary>
    public IEnumerable<string> GetTextValues(string label)
    {
        var values = _text.FirstOrDefault(x => x.Label == label);
        return values?.Values ?? Enumerable.Empty<string>();
    }
}

[Serializable]
public class MetaDataLabel
{
    public string Label { get; private set; }

    public MetaDataLabel(string label)
    {
        Label = label;
    }
}
