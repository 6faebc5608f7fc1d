using System;

namespace Toolbox.General.Substance.Id;

/// <summary>A named identifier of a substance.</summary>
[Serializable]
public abstract class IdRecord
{
    private readonly string _name;

    protected IdRecord(string name)
    {
        _name = name;
    }

    public string Name => _name;
}
