using System;
using System.Runtime.Serialization;

namespace Toolbox.Docking.Api.Chemical
{
    /// <summary>
    /// A chemical known to the server: its id, type and canonical SMILES.
    /// </summary>
    [DataContract(Name = "Chemical", Namespace = "")]
    public class Chemical
    {
        public Chemical(Guid id, ChemicalType type, string smiles)
        {
            Id = id;
            Type = type;
            Smiles = smiles;
        }

        [DataMember(Name = "Id")]
        public Guid Id { get; private set; }

        [DataMember(Name = "Type")]
        public ChemicalType Type { get; private set; }

        [DataMember(Name = "Smiles")]
        public string Smiles { get; private set; }
    }
}
