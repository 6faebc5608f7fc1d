/*
 * Pairs a named string id with an IUCLID id type. A type name that does not parse as IUCLIDIdType
 * is kept as the id name, marked Any and treated as Substance.
 */
using System;
using Toolbox.General.IUCLID;
using Toolbox.General.IUCLID.Id;

namespace Toolbox.General.Substance.Id;

[Serializable]
public class AdditionalUCLIDId : StringId, IIUCLIDId
{
    private IUCLIDIdType _type;

    private bool _any;

    public bool Any
    {
        get { return _any; }
        set { _any = value; }
    }

    public AdditionalUCLIDId(IUCLIDIdType type, string value) : base(type.ToString(), value)
    {
        _type = type;
        _any = false;
    }

    public AdditionalUCLIDId(string type, string value) : base(type, value)
    {
        if (!Enum.TryParse<IUCLIDIdType>(type, out _type))
        {
            Any = true;
            _type = IUCLIDIdType.Substance;
        }
    }

    public string IUCLIDEntityId => Value;

    public IUCLIDIdType Type => _type;
}
