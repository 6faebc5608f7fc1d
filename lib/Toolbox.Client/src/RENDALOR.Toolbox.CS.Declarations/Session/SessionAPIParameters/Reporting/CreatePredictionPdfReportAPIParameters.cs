using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Reporting;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;
using Toolbox.Client.Declarations;
using Toolbox.General.Reporting.Content;
using Toolbox.General.UserData;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Reporting
{
    /// <summary>
    /// Makes the report of a prediction of a chemical; without a layout the default one is used.
    /// </summary>
    public class CreatePredictionPdfReportAPIParameters : SessionListParameters
    {
        public CreatePredictionPdfReportAPIParameters(IChemical chemical, int dataId, int producerId, WizardLayout layout,
            Dictionary<int, PredictionUserDataTB4> userData, PredictionImagesDictionary images)
            : base(chemical.Document.Id, chemical.List.Id)
        {
            ChemicalId = chemical.Id;
            DataId = dataId;
            ProducerId = producerId;
            Layout = layout;
            UserData = userData;
            Images = images;
        }

        public Guid ChemicalId { get; }

        /// <summary>
        /// Gets the id of the prediction (data point).
        /// </summary>
        public int DataId { get; }

        public int ProducerId { get; }

        public WizardLayout Layout { get; }

        /// <summary>
        /// Gets what the user wrote for each prediction.
        /// </summary>
        public Dictionary<int, PredictionUserDataTB4> UserData { get; }

        public PredictionImagesDictionary Images { get; }
    }

    public class CreatePredictionPdfReportAPIResult : SessionReportAPIResult
    {
        public ReportResult Result { get; set; } = new ReportResult();
    }
}
