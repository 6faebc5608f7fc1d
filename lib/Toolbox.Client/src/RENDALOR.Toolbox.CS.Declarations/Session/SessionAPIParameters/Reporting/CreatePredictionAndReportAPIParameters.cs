using System;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.Reporting.Content;
using Toolbox.General.System;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Reporting
{
    /// <summary>
    /// Predicts the value of a chemical by a QSAR or a workflow and makes the report of the prediction.
    /// </summary>
    public class CreatePredictionAndReportAPIParameters : SessionBasicParameters
    {
        public CreatePredictionAndReportAPIParameters(TaskChem chemical, int bootstrapperId, Guid objectGuid, bool isQsar, string comment, ClientSource clientSource)
        {
            Chemical = chemical;
            BootstrapperId = bootstrapperId;
            ObjectGuid = objectGuid;
            IsQsar = isQsar;
            Comment = comment;
            ClientSource = clientSource;
        }

        public TaskChem Chemical { get; }

        /// <summary>
        /// Gets the bootstrapper of a workflow, -1 for a QSAR.
        /// </summary>
        public int BootstrapperId { get; }

        /// <summary>
        /// Gets the QSAR or the workflow.
        /// </summary>
        public Guid ObjectGuid { get; }

        public bool IsQsar { get; }

        /// <summary>
        /// Gets the user's comment for the report.
        /// </summary>
        public string Comment { get; }

        public ClientSource ClientSource { get; }
    }

    /// <summary>
    /// Answer to <see cref="CreatePredictionAndReportAPIParameters"/>.
    /// </summary>
    public class CreatePredictionAndReportAPIResult : SessionBasicResult
    {
        public ReportResult ReportResult { get; set; }
    }
}
