using Toolbox.General.Reporting.Content;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Reporting
{
    /// <summary>
    /// Answer to a call that makes a report: the report's files, and what was left out for lack of rights.
    /// </summary>
    public class SessionReportAPIResult : SessionBasicResult
    {
        public ReportContent FullContent { get; set; } = new ReportContent();

        /// <summary>
        /// Gets or sets the text that says which chemicals or data the report leaves out, or null..
        /// </summary>
        public string RestrictionsInfo { get; set; }
    }
}
