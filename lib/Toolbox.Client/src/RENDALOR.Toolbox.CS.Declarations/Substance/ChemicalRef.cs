using System;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Substance
{
    /// <summary>
    /// Reference to a chemical of a list.
    /// </summary>
    public class ChemicalRef : IChem
    {
        public ChemicalRef(Guid id)
        {
            Id = id;
        }

        /// <summary>
        /// Gets the id of the chemical in the session.
        /// </summary>
        public Guid Id { get; }

        public override bool Equals(object obj) => obj is ChemicalRef other && other.Id == Id;

        public override int GetHashCode() => Id.GetHashCode();
    }
}
