/*
 * Serializable IChem that holds only a Guid, which outside code can read but not reset.
 */
using System;
using RENDALOR.UoM.Interfaces;

namespace Toolbox.General.Server
{
    [Serializable()]
    public class ChemId : IChem
    {
        private Guid id;

        public Guid Id { get => id; private set => id =value; }

        public ChemId(Guid chemId)
        {
            this.id = chemId;
        }
        /// <summary>
        /// Keeps just the source's Id, not a reference to the source object.
        /// </summary>
        public ChemId(IChem chem)
        {
            this.id = chem.Id;
        }
    }
}
