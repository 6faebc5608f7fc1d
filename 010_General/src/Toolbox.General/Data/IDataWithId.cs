/*
 * Data value with an integer Id and its test-material equality information.
 */
namespace Toolbox.General.Data
{
    public interface IDataWithId : IData
    {
        int Id { get; }
        TestMaterialEquality TestMaterialSubstance { get; }
    }
}
