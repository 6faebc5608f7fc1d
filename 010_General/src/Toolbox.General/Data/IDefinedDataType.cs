/*
 * Lets an object report which DataType category its data belongs to.
 */
namespace Toolbox.General.Data
{
    public interface IDefinedDataType
    {
        DataType DataType { get; }
    }
}
