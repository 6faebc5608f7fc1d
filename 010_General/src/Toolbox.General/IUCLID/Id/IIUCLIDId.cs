/*
 * Base IUCLID identifier: an entity id string plus its entity kind.
 */
namespace Toolbox.General.IUCLID.Id
{
    public interface IIUCLIDId
    {
        string IUCLIDEntityId { get; }
        IUCLIDIdType Type { get; }
    }
}
