/*
 * Three-state comparison of test materials, where zero means Unknown, not Different.
 */
namespace Toolbox.General.Data
{
    public enum TestMaterialEquality
    {
        Unknown = 0,
        Equal = 0x01,
        Different = 0x02
    }
}
