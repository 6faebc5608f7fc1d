using System;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters;
using Toolbox.General.Objects.Qsars;

namespace Toolbox.Shared.Session.SessionAPIParameters.Reporting
{
    /// <summary>
    /// Asks for the QMRF of a QSAR and the layout of its report.
    /// </summary>
    public class GetDefaultQmrfReportLayoutAPIParameters : SessionBasicParameters
    {
        public GetDefaultQmrfReportLayoutAPIParameters(Guid qsarGuid)
        {
            QsarGuid = qsarGuid;
        }

        public Guid QsarGuid { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetDefaultQmrfReportLayoutAPIParameters"/>.
    /// </summary>
    public class GetDefaultQmrfReportLayoutAPIResult : SessionBasicResult
    {
        /// <summary>
        /// Gets or sets the QMRF, or null when the QSAR has none.
        /// </summary>
        public IToolboxQmrfData QmrfData { get; set; }

        public QmrfReportLayout ReportLayout { get; set; }
    }
}
