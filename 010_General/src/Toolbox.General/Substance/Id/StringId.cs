/*
 * A named identifier whose text value is fixed at construction.
 */
using System;

namespace Toolbox.General.Substance.Id;

[Serializable]
public class StringId : IdRecord
{
    private readonly string _value;

    public StringId(string name, string value) : base(name)
    {
        _value = value;
    }

    public string Value => _value;
}
