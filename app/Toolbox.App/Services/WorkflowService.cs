/*
 * Implements the workflow service with fixed answers: the two properties report that no workflow
 * runs or is current, and every other member throws the NotSupportedException that NotOffered
 * builds. No state is kept, so the members may be called in any order and always behave the same.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using RENDALOR.Workflow.Declarations.Resources;
using RENDALOR.WorkflowEditor.CS.Declarations.Document;
using Toolbox.Client.Declarations;
using Toolbox.General.Objects;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Services.Models;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The workflows of the program. The program has no Workflow module: no workflow ever runs (Undo and Redo ask), and the
    /// workflow commands are not offered.
    /// </summary>
    [Export(typeof(IWorkflowService))]
    public class WorkflowService : IWorkflowService
    {
        /// <summary>
        /// Constant false: nothing in this class starts a workflow, so this never changes.
        /// </summary>
        public bool IsWorkflowRunning => false;

        /// <summary>
        /// Always null, matching IsWorkflowRunning: with no workflow, there is no name to report.
        /// </summary>
        public string CurrentWorkflowName => null;

        /// <summary>
        /// Not an async method: the exception leaves the call itself instead of coming back in a
        /// faulted Task, so code that keeps the Task to await later sees the throw at the call. The
        /// same holds for every Task-returning member below.
        /// </summary>
        public Task<bool> New() => throw NotOffered();

        public Task<bool> Open() => throw NotOffered();

        public Task<bool> OpenAutomated() => throw NotOffered();

        public Task<bool> OpenStandardized() => throw NotOffered();

        public Task<bool> Import() => throw NotOffered();

        public Task<bool> Export() => throw NotOffered();

        public Task<bool> Delete() => throw NotOffered();

        public Task<bool> ExecuteWorkflowOnServer(IWorkflowToolboxObjectInfo workflow) => throw NotOffered();

        public IWorkflowToolboxObjectInfo GetDefaultFunctionsWorkflow() => throw NotOffered();

        /// <summary>
        /// Throws before wfName is assigned, so the caller receives neither the bool nor the name;
        /// ChooseExistingWorkflow behaves the same with selectedWorkflow.
        /// </summary>
        public bool RequestNewWorkflowName(string defaultName, out string wfName) => throw NotOffered();

        public Task<bool> SaveWorkflowAsync(DocumentNode docNode, IWorkflowToolboxObjectInfo existingWorkflow, string options) => throw NotOffered();

        public IWorkflowToolboxObjectInfo GetExistingWorkflow(string name) => throw NotOffered();

        public Task<DocumentNode> GetDocumentNode(IWorkflowToolboxObjectInfo existingWorkflow) => throw NotOffered();

        public bool ChooseExistingWorkflow(bool includeSkinWorkflows, out IWorkflowToolboxObjectInfo selectedWorkflow) => throw NotOffered();

        public Task<IReadOnlyList<IWfResourceData<object>>> GetAvailableResources(IEnumerable<Type> types, IToolboxClient client, bool standardWorkflow, IChemicalList fromList = null) => throw NotOffered();

        public void DisplayWorkflowResults(IEnumerable<RENDALOR.WorkflowEditor.General.Declarations.Resources.ResourceInfo> results, string messageTitle) => throw NotOffered();

        public void ActivateWorkflowResults(IEnumerable<object> results) => throw NotOffered();

        public void CollapseResources(IEnumerable<object> resources) => throw NotOffered();

        public void UpdateChemicalListCaptions(object obj) => throw NotOffered();

        public Task ExecuteWorkflow(RENDALOR.WFEditor.DockLogic.Interface.IAppState appState, bool promptUser, Guid? nodePause) => throw NotOffered();

        public BatchModeArguments AskUserForBatchModeRange(int maxChemicals, bool showDeleteListOption) => throw NotOffered();

        public Task PrepareParentListForBatchMode(BatchModeArguments batchModeArguments, string workflowName) => throw NotOffered();

        public Task<IChemicalList> PrepareSingleChemicalListForBatchMode(BatchModeArguments batchModeArguments, int chemicalIndex) => throw NotOffered();

        /// <summary>
        /// Builds a fresh exception for each call, carrying the one message all the members above
        /// report.
        /// </summary>
        private static NotSupportedException NotOffered() => new NotSupportedException("The program has no Workflow module.");
    }
}
