using System.Xml.Serialization;
namespace Toolbox.General.Substance.QA
{
    /// <summary>
    /// List of source qa flags
    /// </summary>
    [global::System.Serializable]
    public enum SubstanceSourceQaFlag
    {
        /// <summary>
        /// Updates source. Default mode is (-1) in the updates log table.
        /// This mode should be used to avoid to create non-readable logs containing
        /// (-1);
        /// </summary>
        [XmlEnum(Name = "None QA")]
        None = -1,


        /// <summary>
        /// Do no assign to QA. 
        /// </summary>
        [XmlEnum(Name = "Does not distribute to QA")]
        NotDistribute = 0x00000000,

        /// <summary>
        /// Identifier for the distribution of assignation or verified
        /// to be distributed as an and editable assinable structure
        /// at all the systems. Implies -in case of assignation- the
        /// becoming available for alternative users as a structure to
        /// alter or edit its Endpoints-Tree.
        /// 
        /// Databases containing a substance or dossier without this flag
        /// are considered supplementary evidence and non authorative
        /// 
        /// 
        /// </summary>
        [XmlEnum(Name = "Distribute to QA")]
        Distribute = 0x00000001,

        /// <summary>
        /// Authoritative structures. Corresponding with an Minimal
        /// structure size of 150 nanometres and identity confidence qa tag
        /// as QaConfidenceFlag.High. This is an SQA flag as well, 
        /// the set Qa desired values are:
        /// 
        /// (a) StructureMinSize: Minimal 150 nanometers
        /// 
        /// (b) IdentityConfidenceLevel: QaConfidenceFlag.High
        /// 
        /// </summary>
        [XmlEnum(Name = "High Quality")]
        High = 0x000186A0
    }
}
