using System;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Substance
{
    /// <summary>
    /// A chemical passed to or returned by a session call of the server API: only its id travels.
    /// </summary>
    [Serializable]
    public class TaskChem : IChem
    {
        public TaskChem(Guid id)
        {
            Id = id;
        }

        /// <summary>
        /// The same chemical as <paramref name="chemical"/>, whatever its own type.
        /// </summary>
        public TaskChem(IChem chemical)
            : this(chemical.Id)
        {
        }

        public Guid Id { get; }

        public override bool Equals(object obj) => obj is IChem other && other.Id == Id;

        public override int GetHashCode() => Id.GetHashCode();

        public override string ToString() => Id.ToString();
    }
}
