using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.DataMatrix;
using RENDALOR.Toolbox.CS.Declarations.Target;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;
using Toolbox.Client.Declarations.Report;
using Toolbox.General.Objects.Qsars;
using Toolbox.General.UserData;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Reporting
{
    /// <summary>
    /// Asks for the default layout of the report of a prediction of a chemical at a position of the endpoint tree.
    /// </summary>
    public class GetDefaultPredictionReportLayoutParameters : SessionListParameters
    {
        public GetDefaultPredictionReportLayoutParameters(ChemicalId chemical, int dataId, IReadOnlyList<string> producerPath)
            : base(chemical.DocumentId, chemical.ListId)
        {
            Chemical = chemical;
            DataId = dataId;
            ProducerPath = producerPath;
        }

        public ChemicalId Chemical { get; }

        public int DataId { get; }

        public IReadOnlyList<string> ProducerPath { get; }
    }

    public class GetDefaultPredictionReportLayoutResult : SessionBasicResult
    {
        public WizardLayout ReportLayout { get; set; }

        /// <summary>
        /// Gets or sets the user data of each prediction the report is made of.
        /// </summary>
        public Dictionary<int, PredictionUserDataTB4> UserData { get; set; } = new Dictionary<int, PredictionUserDataTB4>();

        public List<PredictionRef> PredictionIds { get; set; } = new List<PredictionRef>();
    }

    /// <summary>
    /// Asks for the default layout and data of the QMRF report of a QSAR.
    /// </summary>
    public class GetDefaultQmrfReportLayoutParameters : SessionBasicParameters
    {
        public GetDefaultQmrfReportLayoutParameters(Guid qsarGuid)
        {
            QsarGuid = qsarGuid;
        }

        public Guid QsarGuid { get; }
    }

    public class GetDefaultQmrfReportLayoutResult : SessionBasicResult
    {
        public QmrfReportLayout ReportLayout { get; set; }

        public ToolboxQmrfData QmrfData { get; set; }
    }

    /// <summary>
    /// Asks for the default layout and user data of the category definition report of a list.
    /// </summary>
    public class GetDefaultCcrfReportLayoutParameters : SessionListParameters
    {
        public GetDefaultCcrfReportLayoutParameters(int documentId, int listId)
            : base(documentId, listId)
        {
        }
    }

    public class GetDefaultCcrfReportLayoutResult : SessionBasicResult
    {
        public CcrfReportLayoutTB4 ReportLayout { get; set; }

        public CategoryUserDataTB4 UserData { get; set; }
    }

    /// <summary>
    /// Asks for the default layout of the data matrix report of a list.
    /// </summary>
    public class GetDefaultDataMatrixReportLayoutParameters : SessionListParameters
    {
        public GetDefaultDataMatrixReportLayoutParameters(int documentId, int listId, bool includeMeasuredData, bool includePredictions)
            : base(documentId, listId)
        {
            IncludeMeasuredData = includeMeasuredData;
            IncludePredictions = includePredictions;
        }

        public bool IncludeMeasuredData { get; }

        public bool IncludePredictions { get; }
    }

    public class GetDefaultDataMatrixReportLayoutResult : SessionBasicResult
    {
        public DataMatrixReportLayout ReportLayout { get; set; }
    }
}
