using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Interfaces;
using Toolbox.Client.Declarations.Results;
using Toolbox.General.Objects;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.Menus.UI.Explain;

namespace Toolbox.App.Services
{
    /// <summary>
    /// Explains results: the results of a data matrix cell are listed in the Menus module's results dialog, and each
    /// explanation is the session's, shown as a message. A result about a list of chemicals (the training set of a gap
    /// filling's model, its domain) is explained by the list's chemicals.
    /// </summary>
    [Export(typeof(IToolboxExplainerService))]
    public class ToolboxExplainerService : IToolboxExplainerService
    {
        /// <summary>
        /// The explainer of a cell's data that no toolbox object gave: the session explains them from the data it holds.
        /// </summary>
        public const string DataExplainer = "DataMatrixCellDataExplainer";

        [Import]
        public IToolboxClientService ClientService { get; set; }

        [Import]
        public IDialogService DialogService { get; set; }

        public bool CanExplain(IUiState subject)
        {
            return subject?.Chemical != null && subject.ResultProducer != null && subject.ResultProducer.GetResults(subject.Chemical).Any();
        }

        public void Explain(IReadOnlyList<ExplainResult> results)
        {
            ProfilingResultsDialog.ShowProfilingResultsDialog(DialogService, this, results);
        }

        /// <summary>
        /// Lists the results of the cell, each to be explained by the data explainer.
        /// </summary>
        public Task Explain(IUiState subject)
        {
            var formatter = ClientService.Client.GetResultFormatter();
            var smiles = subject.Chemical.RSmiles;
            var results = subject.ResultProducer.GetResults(subject.Chemical)
                .Select(r => new ExplainResult(subject, formatter.Format(new[] { r }, smiles), null, subject.ResultProducer) { Explainer = DataExplainer })
                .ToList();
            Explain(results);
            return Task.CompletedTask;
        }

        public Task ExplainExact(IExplainResult subject, string explainerId)
        {
            var result = subject as ExplainResult;
            if (subject.ExplainList != null)
            {
                return ShowChemicals(subject.ExplainList);
            }

            return ShowExplanation(explainerId, subject.ProducerObject, subject.ExplainChemical, subject.Smiles, result?.ResultProducer, result?.Caption);
        }

        public Task ExplainProfilingCategory(IProfilerToolboxObjectInfo profiler, IChemical chemical, string category)
        {
            return ShowExplanation(profiler.ResultsExplainer, profiler, chemical, chemical?.RSmiles, null, category);
        }

        public Task ExplainProfilingCategory(IProfilerToolboxObjectInfo profiler, string chemical, string category)
        {
            return ShowExplanation(profiler.ResultsExplainer, profiler, null, chemical, null, category);
        }

        public Task DisplayDomain(IQsarToolboxObjectInfo qsarId, IExplainResult uiState, string explainerId)
        {
            return ShowExplanation(explainerId, qsarId, uiState.ExplainChemical, uiState.Smiles, (uiState as ExplainResult)?.ResultProducer,
                $"Applicability domain of {(qsarId as ToolboxObjectInfo)?.Caption}");
        }

        /// <summary>
        /// Shows the chemicals of the list, each with its CAS number and SMILES.
        /// </summary>
        private Task ShowChemicals(IChemicalList list)
        {
            var lines = Enumerable.Range(0, list.Count).Select(list.Chemical).Select(c => $"{c.Names.FirstOrDefault()} (CAS {c.Cas}, {list.Smiles(c.ChemRef)})");
            DialogService.ShowMessage(string.Join(Environment.NewLine, new[] { $"{list.Caption}: {list.Count} chemicals" }.Concat(lines)), list.Caption);
            return Task.CompletedTask;
        }

        private async Task ShowExplanation(string explainerId, IToolboxObjectId producerObject, IChemical chemical, string smiles, IResultProducer producer, string caption)
        {
            var result = await ClientService.Client.ExplainResultAsync(explainerId, producerObject, chemical, smiles, producer, caption);
            DialogService.ShowMessage(result.Success ? string.Join(Environment.NewLine, result.Explanation) : result.ErrorMessage, caption);
        }
    }
}
