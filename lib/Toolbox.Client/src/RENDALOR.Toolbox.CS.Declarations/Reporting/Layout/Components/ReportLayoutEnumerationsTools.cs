namespace RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components
{
    /// <summary>
    /// Tests on the kinds of report layout sections.
    /// </summary>
    public static class ReportLayoutEnumerationsTools
    {
        /// <summary>
        /// Prefix of the types of the sections of a justification document.
        /// </summary>
        public const string JustificationSectionPrefix = "Justification.";

        public static bool IsJustificationSection(string sectionType)
        {
            return sectionType != null && sectionType.StartsWith(JustificationSectionPrefix);
        }
    }
}
