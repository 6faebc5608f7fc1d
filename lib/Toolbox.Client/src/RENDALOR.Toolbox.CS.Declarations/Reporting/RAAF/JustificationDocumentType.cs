namespace RENDALOR.Toolbox.CS.Declarations.Reporting.RAAF
{
    /// <summary>
    /// The justification document appended to a prediction report.
    /// </summary>
    public enum JustificationDocumentType
    {
        /// <summary>
        /// No justification document: the plain prediction report.
        /// </summary>
        Base,

        /// <summary>
        /// A simple justification.
        /// </summary>
        None,

        /// <summary>
        /// A (Q)SAR justification.
        /// </summary>
        Custom,

        // The read-across assessment framework (RAAF) scenarios
        Raaf2,
        Raaf3,
        Raaf4,
        Raaf5,
        Raaf6,
        Raaf7
    }

    public static class JustificationDocumentTypeExtensions
    {
        /// <summary>
        /// Whether the document justifies a read-across (a RAAF scenario).
        /// </summary>
        public static bool IsReadAcrossJustification(this JustificationDocumentType type)
        {
            return type >= JustificationDocumentType.Raaf2;
        }
    }
}
