/*
 * Identity data shared by substances and composition components: an integer id, three Guids, a
 * numeric CAS value, several SMILES text variants and entity descriptors.
 */
using System;

namespace Toolbox.General.PGRawRepresntation
{
    public class PGRawSubstanceRef
    {
        public int Id { get; set; }
        public Guid Identity { get; set; }
        public Guid TbIdImport { get; set; }
        public Guid TbId { get; set; }
        public long Cas { get; set; }
        public string SmilesOriginal { get; set; }
        public string SmilesImport { get; set; }
        public string SmilesImportTD { get; set; }
        public string Smiles { get; set; }
        public string SmilesTD { get; set; }
        public string SubstanceType { get; set; }
        public string EntityId { get; set; }
        public string EntityType { get; set; }
        public string EntityOwner { get; set; }

        /// <summary>
        /// Neither the names array nor the additional ids object is initialized, so both are null
        /// until set.
        /// </summary>
        public string[] ChemNames { get; set; }
        public PGRawAdditionalIds AdditionalIds { get; set; }
    }
}
