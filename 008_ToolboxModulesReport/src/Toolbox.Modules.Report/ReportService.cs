/*
 * Creates reports for predictions, Qmrf documents of QSAR models, chemical category (Ccrf) reports
 * and data matrix workbooks. Each public entry point gets a layout from the in-memory
 * ReportLayoutCache or, if none is cached, from the client's default, and then usually shows a
 * ReportWizardWindow. The wizard's finish callback sends the layout and user data to the server
 * through ReportAsyncBase. The server's FullContent becomes ReportFile objects, which are saved,
 * opened or listed in a ReportFilesWindow on the UI thread. Each wizard window's Closing handler
 * writes the edited layout back into the cache, so the next report of the same kind starts from
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.IO;
using System.ComponentModel;
using System.ComponentModel.Composition;
using RENDALOR.Tools;
using RENDALOR.Tools.Utilities;
using RENDALOR.Localization;
using Toolbox.Client.Declarations.Report;
using Toolbox.General.EndpointTree;
using Toolbox.General.Data;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.EndpointSelection;
using Toolbox.Infrastructure.Generic;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Services.Models;
using Toolbox.Modules.Report.Files;
using Toolbox.Modules.Report.Cache;
using Toolbox.Modules.Report.Wizard;
using Toolbox.Modules.Report.Wizard.Wizards;
using Toolbox.Modules.Report.Wizard.Wizards.Interfaces;
using Toolbox.Shared.Reporting.File;
using Toolbox.Client.Declarations;
using Toolbox.Docking.Client.Services;
using RENDALOR.Toolbox.CS.Declarations;
using RENDALOR.Toolbox.CS.Declarations.Reporting;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.DataMatrix;
using Toolbox.Client.Declarations.Helpers;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using Toolbox.Client.Declarations.Services;
using Toolbox.Desktop.Client.Services;
using Toolbox.Infrastructure;
using Toolbox.Modules.Report.Properties;
using Toolbox.Client.Declarations.Remote;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Reporting;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems;
using RENDALOR.UI.WPF.Wizard.ListWizard;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;
using RENDALOR.UI.WPF.Wizard.Interfaces;
using ToolboxResults = RENDALOR.Toolbox.CS.Declarations.Results;
using CsLayout = RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using ListWizard = RENDALOR.UI.WPF.Wizard.ListWizard;
using Toolbox.UI.WPF.Controls.Wizard;
using Toolbox.General.Objects.Qsars;
using Toolbox.General.Reporting.Content;
using Toolbox.General.UserData;
using CommonServiceLocator;

namespace Toolbox.Modules.Report
{
    /// <summary>
    /// MEF exports this one class under both service interfaces. Callers of either contract
    /// therefore share the same layout cache when the container hands out one shared instance.
    /// </summary>
    [Export(typeof(IReportService))]
    [Export(typeof(IExtReportService))]
    public class ReportService : IReportService, IExtReportService
    {
        /// <summary>
        /// With AllowDefault the container may leave this property null when no export is
        /// available. The Lazy wrapper defers creating the export service until GetPredictionImages
        /// first reads Value.
        /// </summary>
        [Import(AllowDefault = true, AllowRecomposition = true)]
        public Lazy<IGapFillingExportService> ExportService { get; set; }
        [Import]
        public IToolboxClientService ClientService { get; set; }
        [Import]
        public IDialogService DialogService { get; set; }
        [Import]
        public IFactoryEndpointSelection EndpointSelectionFactory { get; set; }
        [Import]
        public Client.Declarations.Services.IToolboxPolicyService PolicyService { get; set; }
        [Import]
        public IProfilingController Controller { get; set; }
        [Import]
        public ICurrentUIStateService UiStateService { get; set; }
        [Import]
        public Client.Declarations.Services.IInformationItemEditService InformationItemEditService { get; set; }
        [Import]
        public IToolboxContentService ContentService { get; set; }
        

        /// <summary>
        /// Holds the layouts edited in wizards, keyed by chemical, prediction and producer for
        /// predictions, by QSAR guid for Qmrf, and by document and list id for Ccrf and data
        /// matrix. It lives only as long as this service instance.
        /// </summary>
        private readonly ReportLayoutCache m_Cache;

        public ReportService()
        {
            m_Cache = new ReportLayoutCache();
        }

        /// <summary>
        /// The callback saves every produced file and disposes it at once through the using block.
        /// Passing autoClose as true is the only difference in flags from ReportPredictionAsync.
        /// </summary>
        public async Task<ReportResults> SavePredictionReportAsync(ToolboxResults.ToolboxDataPointResult prediction, IChemical chemical, IResultProducer resultProducer)
        {
            return await ReportPredictionAsync(prediction, chemical, resultProducer, (reportedFiles, wiz) =>
            {
                foreach (var file in reportedFiles)
                {
                    using (file) { ReportFileTools.SaveSimpleFile(file); }
                }
            }, true);
            
        }

        public async Task ReportPredictionAsync(ToolboxResults.ToolboxDataPointResult prediction, IChemical chemical, IResultProducer resultProducer)
        {
            // The same flow as SavePredictionReportAsync, except that the files are listed in a
            // ReportFilesWindow owned by the wizard window instead of being saved. The
            // ReportResults is discarded.
            await ReportPredictionAsync(prediction, chemical, resultProducer, (theReportedFiles, wiz) => OpenReportFilesWindow(theReportedFiles, wiz), false);
        }

        /// <summary>
        /// Shared prediction flow: it rejects unreportable predictions, loads a layout, picks the
        /// wizard from the layout's runtime type, and shows it modally. processReportedFiles
        /// decides what happens to the produced files.
        /// </summary>
        private async Task<ReportResults> ReportPredictionAsync(ToolboxResults.ToolboxDataPointResult prediction, IChemical chemical, IResultProducer resultProducer,
            Action<List<ReportFile>, Window> processReportedFiles, bool autoClose)
        {
            // Mixture predictions skip the batch-mode test, because IsBatchModePrediction already
            // returns false for them. Each early exit shows a message on the UI thread and returns
            // an empty ReportResults.
            if (!prediction.DataType.IsMixturePrediction() && IsBatchModePrediction(chemical.Document, prediction))
            {
                Application.Current.Dispatcher.Invoke(() => DialogService.ShowMessage(ResourceManagerExtensions.Translate(Lang.ResourceManager, "Message.BatchModePredictions"),
                    ResourceManagerExtensions.Translate(Lang.ResourceManager, "Message.Information")));
                return new ReportResults();
            }
            // A prediction whose value is NaN can't be reported. A null Data or null Value passes
            // this check.
            if (prediction.Data?.Value != null && double.IsNaN(prediction.Data.Value.Value))
            {
                Application.Current.Dispatcher.Invoke(() => DialogService.ShowMessage(ResourceManagerExtensions.Translate(Lang.ResourceManager, "Message.CannotReportNaN"),
                    ResourceManagerExtensions.Translate(Lang.ResourceManager, "Message.Information")));
                return new ReportResults();
            }
            if (prediction is ToolboxResults.QsarDataPointResult qsarResult && !string.IsNullOrEmpty(qsarResult.ErrorMessage))
            {
                Application.Current.Dispatcher.Invoke(() => DialogService.ShowMessage(ResourceManagerExtensions.Format(Lang.ResourceManager, "CannotReportError", qsarResult.ErrorMessage),
                    ResourceManagerExtensions.Translate(Lang.ResourceManager, "Message.Information")));
                return new ReportResults();
            }
            var result = new ReportResults();
            // A layout cached by an earlier wizard session for this chemical, prediction and
            // producer wins over the server default.
            var layout_userData = m_Cache.GetPredictionPdfLayout(chemical, prediction.DataId, resultProducer) ??
                              await ClientService.Client.GetDefaultPredictionPdfLayoutAsync(chemical, prediction.DataId, resultProducer);
            // The flow stops only when there is no layout and an error message was given. A null
            // layout with an empty message falls through, and then neither wizard branch matches,
            // so the InvalidOperationException further down is thrown.
            if (layout_userData.ReportLayout == null && !string.IsNullOrEmpty(layout_userData.ErrorMsg))
            {
                Application.Current.Dispatcher.Invoke(() => DialogService.ShowMessage(ResourceManagerExtensions.Format(Lang.ResourceManager, "Message.CannotReportPrediction", layout_userData.ErrorMsg),
                    ResourceManagerExtensions.Translate(Lang.ResourceManager, "Message.Information")));
                return new ReportResults();
            }
            // These ids are taken once from the loaded user data. Both finish handlers reuse them
            // to collect images, even if the wizard later changes its prediction list.
            var predictionIds = layout_userData.UserData.Keys.ToList();
            CsLayout.Prediction.PredictionReportLayoutTB4 predictionLayout = layout_userData.ReportLayout as CsLayout.Prediction.PredictionReportLayoutTB4;
            CsLayout.Prediction.MixtureCompositePredictionReportLayoutTB4 mixtureLayout = layout_userData.ReportLayout as CsLayout.Prediction.MixtureCompositePredictionReportLayoutTB4;
            var wizardWindow = new ReportWizardWindow();
            IPredictionWizard wizard = null;
            var importData = GetClientWizardImports();
            if (predictionLayout != null)
            {
                // The wizard gets every prediction id of the layout result bound to the chemical's
                // document, not only the keys that have user data.
                var allPredictionIds = layout_userData.PredictionIds.Select(m => new ReportLayoutPredictionID(chemical.Document, m));
                wizard = new PredictionReport4Wizard(wizardWindow, predictionLayout, layout_userData.UserData, importData, allPredictionIds, OnPredictionWizardFinish);
                wizard.AddReportItems();
            }
            else if (mixtureLayout != null)
            {
                var allPredictionIds = layout_userData.PredictionIds.Select(m => new ReportLayoutPredictionID(chemical.Document, m)).ToList();
                wizard = new MixtureReportWizard(wizardWindow, mixtureLayout, layout_userData.UserData, importData, chemical.List, allPredictionIds, OnMixtureWizardFinish);
                wizard.AddReportItems();
            }
            // This is reached when the layout is neither a single-prediction nor a mixture layout.
            if (wizard == null) throw new InvalidOperationException("the wizard is not initialized.");
            wizardWindow.Initialize(wizard);
            // The Closing handler is attached before the modal dialog opens, so the layout is
            // cached however the window is closed.
            wizardWindow.Closing += OnWizardClosing;
            DialogService.ShowDialog(wizardWindow, WindowStartupLocation.CenterOwner);
            // The finish handlers below reassign the captured result, so the value returned is
            // whatever result holds once ShowDialog returns.
            return result;

            async Task OnPredictionWizardFinish(SingleReportWizardResult wizResult, ListWizard.Wizard<SingleReportWizardResult> wiz)
            {
                result = await ReportPredictionFilesAsync(wizardWindow, wiz, chemical, prediction, predictionIds, resultProducer, layout_userData, processReportedFiles);
            }

            async Task OnMixtureWizardFinish(MixtureReportWizardResult wizResult, ListWizard.Wizard<MixtureReportWizardResult> wiz)
            {
                result = await ReportPredictionFilesAsync(wizardWindow, wiz, chemical, prediction, predictionIds, resultProducer, layout_userData, processReportedFiles);
            }

            // Caches a snapshot of the wizard's current layout, user data and prediction ids, with
            // a null error message. This cast assumes both wizard types implement
            // IDynamicLayoutWizard.
            void OnWizardClosing(object sender, CancelEventArgs e)
            {
                var newUserData = new ReportLayoutResult(((IDynamicLayoutWizard)wizard).CurrentLayout,
                    wizard.PredictionsUserData.ToDictionary(m => m.Key, m => m.Value), wizard.PredictionIds.Select(m => m.PredictionId), null);
                m_Cache.Cache(chemical, prediction.DataId, resultProducer, newUserData);
            }
        }

        /// <summary>
        /// Builds the prediction PDF request from the images of every prediction id plus the layout
        /// and user data. It runs the server action, then hands the files to the caller's callback
        /// on the UI thread.
        /// </summary>
        private async Task<ReportResults> ReportPredictionFilesAsync(Window wizardWindow, IWizard wizard, IChemical chemical, ToolboxResults.ToolboxDataPointResult prediction,
            List<int> predictionIds, IResultProducer resultProducer, ReportLayoutResult layoutApiResult, Action<List<ReportFile>, Window> processReportedFiles)
        {
            var images = await GetAllPredictionImages(chemical.Document, predictionIds);
            WizardLayout layout = layoutApiResult.ReportLayout;
            Dictionary<int, PredictionUserDataTB4> userData = layoutApiResult.UserData;
            // A dynamic wizard's edited layout and user data replace those loaded at start. User
            // data entries that aren't PredictionUserDataTB4 become null through the as cast.
            if (wizard is IDynamicLayoutWizard dynamicWizard)
            {
                layout = dynamicWizard.CurrentLayout;
                userData = dynamicWizard.CurrentUserData.ToDictionary(m => m.Key, m => m.Value as PredictionUserDataTB4);
            }
            var layoutApiParam = new CreatePredictionPdfReportAPIParameters(chemical, prediction.DataId, resultProducer.Id, layout, userData, images);
            var reportApiResult = await ReportAsyncBase<CreatePredictionPdfReportAPIParameters, CreatePredictionPdfReportAPIResult>(layoutApiParam, chemical.List);
            // Restrictions reported by the server are only a warning; report files are still
            // produced.
            if (!String.IsNullOrEmpty(reportApiResult.RestrictionsInfo))
            {
                DialogService.ShowMessage(reportApiResult.RestrictionsInfo, ResourceManagerExtensions.Translate(Lang.ResourceManager, "Message.Warning"));
            }

            var reportedFiles = new List<ReportFile>();
            reportedFiles.AddRange(ReportFileTools.GetReportFiles(reportApiResult.FullContent));
            // The callback runs synchronously on the UI thread. The files are disposed only after
            // it returns, so the callback must finish using them before that.
            Application.Current.Dispatcher.Invoke(() => processReportedFiles(reportedFiles, wizardWindow));
            foreach (var file in reportedFiles)
            {
                file.Dispose();
            }

            return new ReportResults(reportedFiles, reportApiResult.Result.PredictionDescriptions);
        }

        /// <summary>
        /// The window is owned by and centered on the wizard only while the wizard is still
        /// visible. With a null or hidden wizard, for example when the wizard was skipped, it is
        /// centered on the screen.
        /// </summary>
        private void OpenReportFilesWindow(IEnumerable<ReportFile> reportedFiles, Window wizardwindow)
        {
            var reportFilesWindow = new Toolbox.Modules.Report.Files.ReportFilesWindow(reportedFiles, DialogService);
            if (wizardwindow != null && wizardwindow.IsVisible)
            {
                reportFilesWindow.Owner = wizardwindow;
                reportFilesWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                reportFilesWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            reportFilesWindow.ShowDialog();
        }

        /// <summary>
        /// Returns false for prediction index, mixture and read-across gap-fill results. For other
        /// types it returns true when no gap-filling state list anywhere in the document tree
        /// carries this prediction's id. That includes a document with no such lists at all, since
        /// All on an empty sequence is true.
        /// </summary>
        public bool IsBatchModePrediction(IDocument document, ToolboxResults.ToolboxDataPointResult prediction)
        {
            if (prediction.DataType == DataType.PredictionIndex || prediction.DataType.IsMixturePrediction()
                || prediction.DataType == DataType.ReadAcrossGapFill) return false;
            return ChemListHelper.AllListInTree(document, true).Where(l => l is IGapFillingStateList).Cast<IGapFillingStateList>()
                .All(l => l.StateInformation.PredictionId != prediction.DataId);
        }

        /// <summary>
        /// In FreeDesktopWin mode the target path is asked for before the server is called, so
        /// cancelling the save dialog returns without creating a report. In any other mode filepath
        /// stays empty and is not used.
        /// </summary>
        private async Task ReportDataMatrix(IChemicalList chemList, DataMatrixReportLayout reportLayout, Window wizardWindow)
        {
            var shell = ServiceLocator.Current.GetInstance<IShell>();
            var shellMode = shell.CurrentUIMode;
            String filepath = "";
            if (shellMode == ToolboxUIModes.FreeDesktopWin && !(DialogService.SaveFile("Data matrix", ".xlsx", out filepath, "Excel files |*.xlsx", null)))
            {
                return;
            }

            var feedback =
                await ReportAsyncBase<CreateDataMatrixReportAPIParameters, CreateDataMatrixReportAPIResult>(new CreateDataMatrixReportAPIParameters(chemList, reportLayout), chemList);
            if (!String.IsNullOrEmpty(feedback.RestrictionsInfo))
            {
                DialogService.ShowMessage(feedback.RestrictionsInfo, ResourceManagerExtensions.Translate(Lang.ResourceManager, "Message.Warning"));
            }

            if (shellMode == ToolboxUIModes.FreeDesktopWin)
            {
                // Only the first supplementary content of the default full content is written to
                // disk as the workbook.
                File.WriteAllBytes(filepath, feedback.FullContent.Default().SuppContent.FirstOrDefault().Value.Content.ToArray());
                var excelProcess = new System.Diagnostics.Process();
                // UseShellExecute lets the operating system open the .xlsx with its associated
                // program. The process starts only after the user dismisses the completion
                // message.
                excelProcess.StartInfo = new System.Diagnostics.ProcessStartInfo(filepath) { UseShellExecute = true };
                DialogService.ShowMessage(ResourceManagerExtensions.Translate(Lang.ResourceManager, "Message.ExportCompleted"),
                    ResourceManagerExtensions.Translate(Lang.ResourceManager, "Message.Status"));
                excelProcess.Start();
            }
            else
            {
                // Outside the desktop mode nothing is written locally. The files are listed in the
                // report files window instead.
                var files = ReportFileTools.GetReportFiles(feedback.FullContent);
                Application.Current.Dispatcher.Invoke(() => OpenReportFilesWindow(files, wizardWindow));
            }
        }

        /// <summary>
        /// The default layout and Qmrf data are fetched through ref parameters only on a cache
        /// miss. The cache method's out values are what get passed in.
        /// </summary>
        public void ReportQmrf(Guid qsarGuid)
        {
            if (!m_Cache.GetQmrfReportLayout(qsarGuid, out var layout, out ToolboxQmrfData qmrfResult))
            {
                ClientService.Client.GetDefaultQmrfReportLayout(qsarGuid, ref layout, ref qmrfResult);
            }

            // With no layout there is no wizard. The report is created directly and not awaited,
            // and only a fault is reported back, as a warning showing the innermost exception
            // message.
            if (layout == null)
            {
                ReportQmrf(qsarGuid, qmrfResult).ContinueWith(t => Application.Current.Dispatcher.Invoke(() =>
                    DialogService.ShowMessage(t.Exception.GetBaseException().Message, ResourceManagerExtensions.Translate(Lang.ResourceManager, "Message.Warning"))),
                    TaskContinuationOptions.OnlyOnFaulted);
                return;
            }

            var wizardwindow = new ReportWizardWindow();
            var importData = GetClientWizardImports();
            // The finish callback passes the wizard's edited Qmrf data and the original layout.
            // Closing caches whatever layout and user data the wizard result holds at that moment.
            var wizard = new QmrfReport3Wizard(wizardwindow, layout, qmrfResult, importData, async (wizResult, wiz) =>
            {
                await ReportQmrf(qsarGuid, ((QmrfReport3Wizard) wiz).EdittedQmrfDataResult, layout, wizardwindow);
            });
            wizard.AddReportItems();
            wizardwindow.Initialize(wizard);
            wizardwindow.Closing += (object sender, CancelEventArgs e) => m_Cache.Cache(qsarGuid, wizard.Result.ReportLayout as CsLayout.QmrfReportLayout,
                wizard.Result.UserData as ToolboxQmrfData);
            DialogService.ShowDialog(wizardwindow, WindowStartupLocation.CenterOwner);
        }

        /// <summary>
        /// The server's answer is handled in order of precedence. A no-Qmrf message only warns,
        /// then a URL is opened in the browser, and otherwise the returned files are shown.
        /// </summary>
        private async Task ReportQmrf(Guid qsarGuid, ToolboxQmrfData qmrfResult, CsLayout.QmrfReportLayout layout = null, ReportWizardWindow wizardWindow = null)
        {
            var layoutParams = new CreateQmrfReportAPIParameters(-1, qsarGuid, qmrfResult, layout);
            var result = await ReportAsyncBase<CreateQmrfReportAPIParameters, CreateQmrfReportAPIResult>(layoutParams, null);
            if (!String.IsNullOrEmpty(result.NoQmrfMsg))
            {
                DialogService.ShowMessage(result.NoQmrfMsg, ResourceManagerExtensions.Translate(Lang.ResourceManager, "Message.Warning"));
                return;
            }

            if (!string.IsNullOrEmpty(result.Url))
            {
                Platform.OpenUrl(result.Url);
                return;
            }

            var reportFiles = ReportFileTools.GetReportFiles(result.FullContent)?.ToList();

            if (reportFiles == null || reportFiles.Count <= 0) return;
            // One file with no wizard open is opened directly. Several files, or any call made
            // from the wizard, go through the files window so it can be owned by the wizard.
            if (wizardWindow == null && reportFiles.Count == 1)
            {
                reportFiles.First().OpenFile(DialogService);
            }
            else
            {
                Application.Current.Dispatcher.Invoke(() => OpenReportFilesWindow(reportFiles, wizardWindow));
            }
        }

        /// <summary>
        /// theExecutionHandler creates the category report with the layout and user data given
        /// here. With skipWizard it runs at once with a null window, so the files window is
        /// centered on the screen.
        /// </summary>
        public Task ExtReportCcrf(IChemicalList chemList, IDocument document, CsLayout.CcrfReportLayoutTB4 layout, CategoryUserDataTB4 userData,
            bool skipWizard)
        {
            async Task theExecutionHandler(Window wizardWindow)
            {
                var createReportParam = new CreateChemicalCategoryReportAPIParameters(chemList, layout, userData);
                var result = await ReportAsyncBase<CreateChemicalCategoryReportAPIParameters, CreateChemicalCategoryReportAPIResult>(createReportParam, chemList);
                if (!String.IsNullOrEmpty(result.RestrictionsInfo))
                {
                    DialogService.ShowMessage(result.RestrictionsInfo, ResourceManagerExtensions.Translate(Lang.ResourceManager, "Message.Warning"));
                }

                var reportFiles = ReportFileTools.GetReportFiles(result.FullContent);
                Application.Current.Dispatcher.Invoke(() => OpenReportFilesWindow(reportFiles, wizardWindow));
            }

            // The wizard is built on the UI thread. The returned Task completes when that
            // dispatcher delegate finishes, which is after the modal dialog returns.
            if (!skipWizard) return Application.Current.Dispatcher.InvokeAsync(() =>
            {
                var wizardWindow = new ReportWizardWindow();
                var importData = GetClientWizardImports();
                var wizard = new CcrfReport4Wizard(wizardWindow, layout, chemList, userData, importData, async (wizardResult, wiz) =>
                {
                    await theExecutionHandler(wizardWindow);
                });
                wizard.AddReportItems();
                wizardWindow.Initialize(wizard);
                // The edited Ccrf layout and category user data are cached under the document id
                // and list id, the same keys ReportCcrf reads.
                wizardWindow.Closing += (object sender, CancelEventArgs e) => m_Cache.Cache(document.Id, chemList.Id, wizard.Result.ReportLayout as CsLayout.CcrfReportLayoutTB4,
                    wizard.Result.UserData as Toolbox.General.UserData.CategoryUserDataTB4);
                DialogService.ShowDialog(wizardWindow, WindowStartupLocation.CenterOwner);
            }).Task;

            return theExecutionHandler(null);
        }

        /// <summary>
        /// The cached layout and user data are used only when both come from the cache. Otherwise
        /// both are replaced by the client's defaults. The returned Task is not awaited.
        /// </summary>
        public void ReportCcrf(IChemicalList chemList, IDocument document)
        {
            if (!m_Cache.GetCcrfReportLayout(document.Id, chemList.Id, out var layout, out var userData))
                ClientService.Client.GetDefaultCcrfReportLayout(document.Id, chemList.Id, out layout, out userData);
            ExtReportCcrf(chemList, document, layout, userData, false);
        }

        public void ReportDataMatrix(IChemicalList chemList, IDocument document)
        {
            var userLayout = m_Cache.GetDataMatrixReportLayout(document.Id, chemList.Id);
            // A cached layout for this document and list wins. Otherwise the client's default is
            // used and the wizard is always shown.
            DataMatrixReportLayout reportLayout = userLayout ?? ClientService.Client.GetDefaultDataMatrixReportLayout(document.Id, chemList.Id, true, true);
            ExtReportDataMatrix(chemList, document, reportLayout, false);
        }

        #region Implementation of IExtReportService

        /// <summary>
        /// Same as ReportAsyncBase, followed by turning the result's FullContent into report files.
        /// </summary>
        public async Task<IEnumerable<ReportFile>> ReportAsync<TParam, TResult>(TParam apiParams, IChemicalList chemList)
            where TParam : SessionListParameters
            where TResult : SessionReportAPIResult
        {
            var layoutApiResult = await ReportAsyncBase<TParam, TResult>(apiParams, chemList);
            return ReportFileTools.GetReportFiles(layoutApiResult.FullContent);
        }

        public Task<TResult> ReportAsyncBase<TParam, TResult>(TParam apiParams, IChemicalList chemList)
            where TParam : SessionListParameters
            where TResult : SessionReportAPIResult
        {
            // chemList may be null, as the Qmrf path passes it; the session action then gets a
            // null document and list.
            var document = chemList?.Document;
            // Task.Run moves the session call onto the thread pool, so the calling thread doesn't
            // run the start of the request.
            return Task.Run(async () =>
                await ClientService.Client.ExecuteSessionActionAsync<TParam, TResult>(ResourceManagerExtensions.Translate(Lang.ResourceManager, "Action.CreatingReport"), document, chemList,
                    apiParams));
        }

        /// <summary>
        /// Creates and saves a prediction report with no wizard, passing null layout and user data.
        /// Mixture predictions need the default layout only to learn which prediction ids to
        /// collect images for. A single prediction uses just its own id.
        /// </summary>
        public async Task<IEnumerable<IReportFile>> SaveDefaultPredictionReportAsync(ToolboxResults.ToolboxDataPointResult prediction, IChemical chem, IResultProducer resultProducer)
        {
            var predictionIds = Toolbox.General.Data.DataTypeHelper.IsMixturePrediction(prediction.DataType)
                ? (await ClientService.Client.GetDefaultPredictionPdfLayoutAsync(chem, prediction.DataId, resultProducer)).UserData.Keys.ToList()
                : new List<int> { prediction.DataId };
            var images = await GetAllPredictionImages(chem.Document, predictionIds);
            var layoutApiParam = new CreatePredictionPdfReportAPIParameters(chem, prediction.DataId, resultProducer.Id, null,
                null, images);
            var layoutApiResult = await ReportAsync<CreatePredictionPdfReportAPIParameters, CreatePredictionPdfReportAPIResult>(layoutApiParam, chem.List);

            var reportFiles = layoutApiResult?.ToList();

            // Each file is saved and disposed inside SaveReportFiles before the list is returned.
            SaveReportFiles(reportFiles);
            return reportFiles;
        }
        #endregion Implementation of IExtReportService
        private void SaveReportFiles(IEnumerable<ReportFile> reportedFiles, Window owner = null)
        {
            foreach (var file in reportedFiles)
            {
                using (file) { ReportFileTools.SaveSimpleFile(file); }
            }
        }

        /// <summary>
        /// Images are fetched one prediction after another and stored under their prediction id.
        /// </summary>
        private async Task<PredictionImagesDictionary> GetAllPredictionImages(IDocument document, List<int> predictionIds)
        {
            var allImages = new PredictionImagesDictionary();
            foreach (var predictionId in predictionIds)
            {
                var images = await GetPredictionImages(document, predictionId);
                allImages.Add(predictionId, images);
            }
            return allImages;
        }

        private async Task<Dictionary<EnGfStateViewTypes, Dictionary<string, MemoryStream>>> GetPredictionImages(IDocument document, int predictionId)
        {
            // The images come from the first gap-filling state list in the document tree whose
            // state carries this prediction id. Without such a list, an empty dictionary is
            // returned.
            var gfState = ChemListHelper.AllListInTree(document, true).Where(l => l is IGapFillingStateList).Cast<IGapFillingStateList>().
                FirstOrDefault(l => l.StateInformation.PredictionId == predictionId);
            if (gfState == null) return new Dictionary<EnGfStateViewTypes, Dictionary<string, MemoryStream>>();
            // Dispatcher.Invoke only starts ExtractImages on the UI thread and returns its Task.
            // That Task is awaited here, off the dispatcher call.
            return await Application.Current.Dispatcher.Invoke(() => ExportService.Value.ExtractImages(gfState));
        }

        #region Gasic-specific
        /// <summary>
        /// Bundles the imported services, and this service itself, so each wizard can reach the
        /// client, dialogs and this service from one object.
        /// </summary>
        private Toolbox.UI.WPF.Controls.Wizard.ClientWizardImports GetClientWizardImports()
        {
            return new Toolbox.UI.WPF.Controls.Wizard.ClientWizardImports(
                this.ClientService.Client,
                this.DialogService,
                this.EndpointSelectionFactory,
                this.PolicyService,
                this.Controller,
                this.UiStateService,
                this.InformationItemEditService,
                this.ContentService,
                this);
        }
        #endregion

        /// <summary>
        /// With a prediction id, the preview uses that chemical's list and is tied to that
        /// prediction. Without one, it uses the given chemList. The PDF is saved as a simple file
        /// and then opened.
        /// </summary>
        public async Task PreviewInformationItemsInPdf(List<InfoItemRef> infoItems, int chemicalsToUse, ReportLayoutPredictionID predictionId, IChemicalList chemList)
        {
            var listInfItem = predictionId != null ? predictionId.Chemical.List : chemList;
            var feedback = await ClientService.Client.ExecuteSessionActionAsync<CreateInformationItemReportAPIParameters, CreateInformationItemReportAPIResult>(
                ResourceManagerExtensions.Translate(Lang.ResourceManager, "Action.CreateInfoReport"),
                listInfItem.Document, listInfItem,
                predictionId != null ? new CreateInformationItemReportAPIParameters(predictionId.Chemical, infoItems, chemicalsToUse, predictionId.PredictionId.Id) : new CreateInformationItemReportAPIParameters(chemList, infoItems, chemicalsToUse));
            using var reportFile = new ReportFile(feedback.PdfMemoryStream, "Preview_of_information_items", "pdf");
            ReportFileTools.SaveSimpleFile(reportFile);
            reportFile.OpenFile(DialogService);
        }

        /// <summary>
        /// The window and imports are created on the calling thread even when skipWizard is set. In
        /// that case the window is passed on only as a possible owner for the files window.
        /// </summary>
        public Task ExtReportDataMatrix(IChemicalList chemList, IDocument document, DataMatrixReportLayout reportLayout, bool skipWizard)
        {
            var wizardWindow = new ReportWizardWindow();
            var importData = GetClientWizardImports();
            if (skipWizard) return ReportDataMatrix(chemList, reportLayout, wizardWindow);

            return Application.Current.Dispatcher.InvokeAsync(() =>
            {
                // The finish callback creates the report with the reportLayout passed in here.
                var wizard = new DataMatrixReportWizard(wizardWindow, reportLayout, importData, async (wizardResult, wiz) =>
                {
                    await ReportDataMatrix(chemList, reportLayout, wizardWindow);
                });
                wizard.AddReportItems();
                wizardWindow.Initialize(wizard);
                // The wizard's resulting data matrix layout is cached under the document and list
                // id that ReportDataMatrix reads.
                wizardWindow.Closing += (object sender, CancelEventArgs e) => m_Cache.Cache(document.Id, chemList.Id, wizard.Result.ReportLayout as DataMatrixReportLayout);
                DialogService.ShowDialog(wizardWindow, WindowStartupLocation.CenterOwner);
            }).Task;
        }
    }
}
