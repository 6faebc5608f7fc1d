/*
 * Holds an IUCLID entity's id, type, dossier id and name, all fixed at construction. The id is
 * readable only through the IIUCLIDId interface, and BelongsToDossier is false for a null or empty
 * dossier id.
 */
using System;

namespace Toolbox.General.IUCLID.Id
{
    /// <summary>An IUCLID entity, possibly part of a dossier.</summary>
    [Serializable]
    public class IUCLIDEntityId : IIUCLIDEntityId
    {
        private readonly string _id;

        public IUCLIDEntityId(string id, IUCLIDIdType type, string dossierId, string name)
        {
            _id = id;
            Type = type;
            DossierId = dossierId;
            IUCLIDName = name;
        }

        string IIUCLIDId.IUCLIDEntityId => _id;
        public IUCLIDIdType Type { get; }
        public string DossierId { get; }
        public string IUCLIDName { get; }
        public bool BelongsToDossier => !string.IsNullOrEmpty(DossierId);
    }
}
