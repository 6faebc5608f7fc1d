using System;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using Toolbox.General.Objects.Qsars;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Reporting
{
    /// <summary>
    /// Makes the QMRF report of a QSAR (of no document: -1); without a layout the default one is used.
    /// </summary>
    public class CreateQmrfReportAPIParameters : SessionListParameters
    {
        public CreateQmrfReportAPIParameters(int documentId, Guid qsarGuid, IToolboxQmrfData qmrfData, QmrfReportLayout layout)
            : base(documentId, -1)
        {
            QsarGuid = qsarGuid;
            QmrfData = qmrfData;
            Layout = layout;
        }

        public Guid QsarGuid { get; }

        public IToolboxQmrfData QmrfData { get; }

        public QmrfReportLayout Layout { get; }
    }

    public class CreateQmrfReportAPIResult : SessionReportAPIResult
    {
        /// <summary>
        /// Gets or sets the address of a QMRF published for the QSAR, which is shown instead of a report.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the reason why there is no QMRF report, or null..
        /// </summary>
        public string NoQmrfMsg { get; set; }
    }
}
