/*
 * Holds the request to run one workflow on one chemical: the bootstrapper id, the workflow's guid
 * and the chemical's session id. It also holds the answer, with the run's status and the resulting
 * prediction. The request can't change once built; the result's properties are settable.
 */
using System;
using Toolbox.General.Server;
using Toolbox.General.Workflows;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Workflows
{
    /// <summary>
    /// Runs a workflow for one chemical.
    /// </summary>
    public class ExecuteWorkflowForOneChemApiParameters : SessionBasicParameters
    {
        public ExecuteWorkflowForOneChemApiParameters(int bootstrapperId, Guid workflowGuid, Guid chemicalId)
        {
            BootstrapperId = bootstrapperId;
            WorkflowGuid = workflowGuid;
            ChemicalId = chemicalId;
        }

        public int BootstrapperId { get; }

        public Guid WorkflowGuid { get; }

        public Guid ChemicalId { get; }
    }

    /// <summary>
    /// Answer to <see cref="ExecuteWorkflowForOneChemApiParameters"/>.
    /// </summary>
    public class ExecuteWorkflowForOneChemApiResult : SessionBasicResult
    {
        public WorkflowStatus Status { get; set; }

        public IPredictionDataPoint Prediction { get; set; }
    }
}
