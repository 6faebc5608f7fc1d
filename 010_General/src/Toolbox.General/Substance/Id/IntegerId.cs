/*
 * A named identifier whose long value is fixed at construction. NoCas and NoEc are shared
 * instances built with the CAS and EC names and the NoCas number.
 */
using System;
using RENDALOR.Tools.IDNumbers;

namespace Toolbox.General.Substance.Id;

[Serializable]
public class IntegerId : IdRecord
{
    private readonly long _value;

    public IntegerId(string name, long value) : base(name)
    {
        _value = value;
    }

    public long Value => _value;

    public static IntegerId NoCas = new IntegerId(ToolboxConsts.ChemIdCas, (long)CasNumber.NoCas);

    public static IntegerId NoEc = new IntegerId(ToolboxConsts.ChemIdEc, (long)CasNumber.NoCas);
}
