/*
 * Declares workflow handling: file-style actions returning Task<bool>, running on the server, and
 * saving or loading DocumentNode content. It also gathers resources and shows or activates
 * results. For batch mode, AskUserForBatchModeRange returns the BatchModeArguments that both batch
 * preparation calls then take, one for the parent list and one that builds a list for a chemical
 * index.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Toolbox.General.Objects;
using RENDALOR.Workflow.Declarations.Resources;
using RENDALOR.WorkflowEditor.CS.Declarations.Document;

using Toolbox.Client.Declarations;
using Toolbox.Infrastructure.Services.Models;

namespace Toolbox.Infrastructure.Services
{
    public interface IWorkflowService
    {
        bool IsWorkflowRunning { get; }

        string CurrentWorkflowName { get; }

        Task<bool> New();

        Task<bool> Open();

        Task<bool> OpenAutomated();

        Task<bool> OpenStandardized();

        Task<bool> Import();

        Task<bool> Export();

        Task<bool> Delete();

        Task<bool> ExecuteWorkflowOnServer(IWorkflowToolboxObjectInfo workflow);


        IWorkflowToolboxObjectInfo GetDefaultFunctionsWorkflow();

        /// <summary>
        /// The chosen name comes back through the out parameter, and the bool result reports the
        /// outcome.
        /// </summary>
        bool RequestNewWorkflowName(string defaultName, out string wfName);

        Task<bool>  SaveWorkflowAsync(DocumentNode docNode, IWorkflowToolboxObjectInfo existingWorkflow, string options);

        IWorkflowToolboxObjectInfo GetExistingWorkflow(string name);

        Task<DocumentNode> GetDocumentNode(IWorkflowToolboxObjectInfo existingWorkflow);

        /// <summary>
        /// The selection comes back through the out parameter, and includeSkinWorkflows widens
        /// which workflows can be offered.
        /// </summary>
        bool ChooseExistingWorkflow(bool includeSkinWorkflows, out IWorkflowToolboxObjectInfo selectedWorkflow);

        /// <summary>
        /// fromList is optional and defaults to null. standardWorkflow and the Type sequence shape
        /// which resources are requested.
        /// </summary>
        Task<IReadOnlyList<IWfResourceData<object>>> GetAvailableResources(IEnumerable<System.Type> types, IToolboxClient client, bool standardWorkflow, IChemicalList fromList = null);

        void DisplayWorkflowResults(IEnumerable<RENDALOR.WorkflowEditor.General.Declarations.Resources.ResourceInfo> results, string messageTitle);

        void ActivateWorkflowResults(IEnumerable<object> results);

        void CollapseResources(IEnumerable<object> resources);

        void UpdateChemicalListCaptions(object obj);

        /// <summary>
        /// nodePause is nullable, so a run can be given no pause node.
        /// </summary>
        Task ExecuteWorkflow(RENDALOR.WFEditor.DockLogic.Interface.IAppState appState, bool promptUser, System.Guid? nodePause);

        /// <summary>
        /// maxChemicals bounds the range offered, and showDeleteListOption toggles an extra choice.
        /// </summary>
        BatchModeArguments AskUserForBatchModeRange(int maxChemicals, bool showDeleteListOption);

        Task PrepareParentListForBatchMode(BatchModeArguments batchModeArguments, string workflowName);

        Task<IChemicalList> PrepareSingleChemicalListForBatchMode(BatchModeArguments batchModeArguments, int chemicalIndex);
    }
}
