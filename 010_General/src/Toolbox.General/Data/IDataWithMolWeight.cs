/*
 * IData that also carries a nullable MolWeight value.
 */
namespace Toolbox.General.Data
{
    public interface IDataWithMolWeight : IData
    {
        double? MolWeight { get; }
    }
}
