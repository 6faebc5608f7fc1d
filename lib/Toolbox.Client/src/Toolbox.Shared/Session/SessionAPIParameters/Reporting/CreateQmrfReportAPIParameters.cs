using System;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters;
using Toolbox.General.Objects.Qsars;
using Toolbox.General.Reporting.Content;

namespace Toolbox.Shared.Session.SessionAPIParameters.Reporting
{
    /// <summary>
    /// Makes the QMRF report of a QSAR.
    /// </summary>
    public class CreateQmrfReportAPIParameters : SessionBasicParameters
    {
        public CreateQmrfReportAPIParameters(int bootstrapperId, Guid qsarGuid, IToolboxQmrfData qmrfData, QmrfReportLayout reportLayout)
        {
            BootstrapperId = bootstrapperId;
            QsarGuid = qsarGuid;
            QmrfData = qmrfData;
            ReportLayout = reportLayout;
        }

        /// <summary>
        /// -1 for a QSAR.
        /// </summary>
        public int BootstrapperId { get; }

        public Guid QsarGuid { get; }

        public IToolboxQmrfData QmrfData { get; }

        public QmrfReportLayout ReportLayout { get; }
    }

    /// <summary>
    /// Answer to <see cref="CreateQmrfReportAPIParameters"/>.
    /// </summary>
    public class CreateQmrfReportAPIResult : SessionBasicResult
    {
        public ReportContent FullContent { get; set; }

        /// <summary>
        /// Where the report can be read, or null.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Why there is no report, or null.
        /// </summary>
        public string NoQmrfMsg { get; set; }
    }
}
