/*
 * An immutable pair of a label and a text value, both fixed at construction from the name and
 * value arguments.
 */
using System;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;

namespace Toolbox.General.Substance.Data;

[Serializable]
public class TextData
{
    private readonly string _label;

    private readonly string _value;

    public TextData(string name, string value)
    {
        _label = name;
        _value = value;
    }

    public string Label => _label;

    public string Value => _value;
}
