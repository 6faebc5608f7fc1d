/*
 * Single string name; IMetaData builds on it.
 */
namespace Toolbox.General.Metadata
{
    public interface INamedField
    {
        string Name { get; }
    }
}
