/*
 * Single-property contract giving an entity's IUCLID name.
 */
namespace Toolbox.General.IUCLID.Id
{
    public interface IIUCLIDNamedEntity
    {
        string IUCLIDName { get; }
    }
}
