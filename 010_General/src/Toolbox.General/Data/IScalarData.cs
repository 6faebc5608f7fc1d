/*
 * Cloneable single value: a nullable number, its unit info and a DataQualifier.
 */
namespace Toolbox.General.Data
{
    public interface IScalarData : global::System.ICloneable
    {
        RENDALOR.UoM.Interfaces.IUnitInfo Unit { get; }
        double? Value { get; }
        DataQualifier Qualifier { get; }
    }
}
