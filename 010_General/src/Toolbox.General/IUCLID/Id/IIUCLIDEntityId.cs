/*
 * Named IUCLID id with a dossier id and a flag saying whether it belongs to a dossier.
 */
namespace Toolbox.General.IUCLID.Id
{
    public interface IIUCLIDEntityId : IIUCLIDId, IIUCLIDNamedEntity
    {
        string DossierId { get; }
        bool BelongsToDossier { get; }
    }
}
