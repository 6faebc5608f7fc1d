/*
 * Exposes a nullable integer TestMaterialId.
 */
namespace Toolbox.General.Data
{
    public interface ITestMaterialId
    {
        int? TestMaterialId { get; }
    }
}
