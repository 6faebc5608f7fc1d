/*
 * Describes one measured value and groups such values, or plain strings, under a label inherited
 * from `MetaDataLabel`. A description can hold a single value with its qualifier, or minimum and
 * maximum bounds each with their own qualifier, together with a unit and a unit family. Each group
 * copies its initial values and then grows only through `AddValue`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Toolbox.General.Data;

namespace Toolbox.General.EndpointTree.Statistic;

[Serializable]
public class MetaDataMeasuredDataDescription
{
    /// <summary>
    /// Each number is nullable, so a missing value, minimum or maximum stays distinct from zero.
    /// </summary>
    public double? Value { get; set; }
    public double? MinValue { get; set; }
    public double? MaxValue { get; set; }
    public DataQualifier Qualifier { get; set; }
    public DataQualifier MinQualifier { get; set; }
    public DataQualifier MaxQualifier { get; set; }
    public string UnitFamily { get; set; }
    public string Unit { get; set; }
}

[Serializable]
public class MetaDataNumericalValues : MetaDataLabel
{
    private List<MetaDataMeasuredDataDescription> _values;

    public MetaDataNumericalValues(string label) : base(label)
    {
        _values = new List<MetaDataMeasuredDataDescription>();
    }
    /// <summary>
    /// Copies the given sequence, so the caller's collection is not shared.
    /// </summary>
    public MetaDataNumericalValues(string label, IEnumerable<MetaDataMeasuredDataDescription> values) : base(label)
    {
        _values = values.ToList();
    }
    /// <summary>
    /// A read-only view of the same list, so values added through `AddValue` appear in it.
    /// </summary>
    public IReadOnlyList<MetaDataMeasuredDataDescription> Values => _values;

    public void AddValue(MetaDataMeasuredDataDescription value)
    {
        _values.Add(value);
    }
}

[Serializable]
public class MetaDataTextValues : MetaDataLabel
{
    private List<string> _values;
    /// <summary>
    /// Read-only view over the live list, so strings added later show up here.
    /// </summary>
    public IReadOnlyList<string> Values => _values;

    public void AddValue(string value)
    {
        _values.Add(value);
    }
    public MetaDataTextValues(string label, IEnumerable<string> values) : base(label)
    {
        _values = values.ToList();
    }
    public MetaDataTextValues(string label) : base(label)
    {
        _values = new List<string>();
    }
}
