/*
 * A numeric data record that also carries a free-form text label. Every constructor passes its
 * arguments straight to the ToolboxData base, so value, qualifier, range and unit behave as they
 * do in the base. No constructor sets the label, so it stays null until it is assigned.
 */
using System;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;

namespace Toolbox.General.Substance.Data;

[Serializable]
public class LabeledData : ToolboxData
{
    private string _label;

    public LabeledData(double? value, DataQualifier qualifier, IUnitInfo unit) : base(value, qualifier, unit)
    {
    }

    public LabeledData(double? value, DataQualifier qualifier, IUnitInfo unit, double? minValue, DataQualifier minQualifier, double? maxValue, DataQualifier maxQualifier) : base(value, qualifier, unit, minValue, minQualifier, maxValue, maxQualifier)
    {
    }

    public LabeledData(IUnitInfo unit) : base(unit)
    {
    }

    public LabeledData(IData mData) : base(mData)
    {
    }

    public LabeledData()
    {
    }

    public string Label
    {
        get { return _label; }
        set { _label = value; }
    }
}
