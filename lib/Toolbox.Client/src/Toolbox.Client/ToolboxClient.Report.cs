/*
 * Fetches default report layouts and adds, updates and removes information items through the
 * session API. Most members pass results through Checked, which turns a failed SessionBasicResult
 * into an InvalidOperationException carrying the session's message. Two members differ: the
 * prediction PDF layout returns its error inside ReportLayoutResult, and the QMRF layout leaves
 * the caller's ref arguments unchanged on failure. Lists and documents are addressed by the ids
 * taken from the chemical list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.DataMatrix;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Reporting;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems;
using RENDALOR.Toolbox.CS.Declarations.Target;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Report;
using Toolbox.General.Objects.Qsars;
using Toolbox.General.Reporting;
using Toolbox.General.UserData;

namespace Toolbox.Client
{
    public partial class ToolboxClient
    {
        public async Task<ReportLayoutResult> GetDefaultPredictionPdfLayoutAsync(IChemical chemical, int dataId, IResultProducer resultProducer)
        {
            // Addresses the chemical by its document, list and chemical ids, and the producer by
            // its full path.
            var result = await _sessionApi.ExecuteSessionMethodAsync<GetDefaultPredictionReportLayoutParameters, GetDefaultPredictionReportLayoutResult>(
                new GetDefaultPredictionReportLayoutParameters(new ChemicalId(chemical.Document.Id, chemical.List.Id, chemical.Id), dataId, resultProducer.FullPath));
            // Never throws on failure. The error message is set only when Success is false, and
            // the layout, user data and prediction ids pass through either way.
            return new ReportLayoutResult(result.ReportLayout, result.UserData, result.PredictionIds, result.Success ? null : result.ErrorMessage);
        }

        /// <summary>
        /// The ref parameters let the caller's own layout and QMRF data serve as defaults, because
        /// a failed call returns before assigning them.
        /// </summary>
        public void GetDefaultQmrfReportLayout(Guid qsarGuid, ref QmrfReportLayout layout, ref ToolboxQmrfData qmrfData)
        {
            var result = _sessionApi.ExecuteSessionMethod<GetDefaultQmrfReportLayoutParameters, GetDefaultQmrfReportLayoutResult>(
                new GetDefaultQmrfReportLayoutParameters(qsarGuid));
            if (!result.Success)
            {
                return;
            }

            layout = result.ReportLayout;
            qmrfData = result.QmrfData;
        }

        public void GetDefaultCcrfReportLayout(int documentId, int listId, out CcrfReportLayoutTB4 layout, out CategoryUserDataTB4 userData)
        {
            // Unlike the QMRF variant, a failure throws here, and the out values are never
            // assigned.
            var result = Checked(_sessionApi.ExecuteSessionMethod<GetDefaultCcrfReportLayoutParameters, GetDefaultCcrfReportLayoutResult>(
                new GetDefaultCcrfReportLayoutParameters(documentId, listId)));
            layout = result.ReportLayout;
            userData = result.UserData;
        }

        public DataMatrixReportLayout GetDefaultDataMatrixReportLayout(int documentId, int listId, bool includeMeasuredData, bool includePredictions)
        {
            // Checked runs before ReportLayout is read, so a failed call throws instead of
            // returning the layout of a failed result.
            return Checked(_sessionApi.ExecuteSessionMethod<GetDefaultDataMatrixReportLayoutParameters, GetDefaultDataMatrixReportLayoutResult>(
                new GetDefaultDataMatrixReportLayoutParameters(documentId, listId, includeMeasuredData, includePredictions))).ReportLayout;
        }

        public async Task<IEnumerable<InfoItemRef>> GetInfoItemsAsync(IChemicalList chemList, bool includeAvailable, bool includeListItems, int? predictionId)
        {
            var result = await _sessionApi.ExecuteSessionMethodAsync<GetInfoItemsParameters, GetInfoItemsResult>(
                new GetInfoItemsParameters(chemList.Document.Id, chemList.Id, includeAvailable, includeListItems, predictionId));
            // Checked runs after the await, so a failure faults the returned task instead of
            // throwing synchronously.
            return Checked(result).InfoItems;
        }

        public async Task AddInfoItemAsync(IChemicalList chemList, IInformationItem infoItem)
        {
            // The InfoItemResult is checked only for success, and its content is discarded. The
            // update and remove calls below follow the same pattern.
            Checked(await _sessionApi.ExecuteSessionMethodAsync<AddInfoItemParameters, InfoItemResult>(
                new AddInfoItemParameters(chemList.Document.Id, chemList.Id, infoItem)));
        }

        public async Task UpdateInfoItemAsync(IChemicalList chemList, IInformationItem infoItem)
        {
            Checked(await _sessionApi.ExecuteSessionMethodAsync<UpdateInfoItemParameters, InfoItemResult>(
                new UpdateInfoItemParameters(chemList.Document.Id, chemList.Id, infoItem)));
        }

        public async Task RemoveInfoItemAsync(IChemicalList chemList, IInformationItem infoItem)
        {
            Checked(await _sessionApi.ExecuteSessionMethodAsync<RemoveInfoItemParameters, InfoItemResult>(
                new RemoveInfoItemParameters(chemList.Document.Id, chemList.Id, infoItem)));
        }

        /// <summary>
        /// Returns the same result typed as T, so callers can check and read its specific members
        /// in one expression.
        /// </summary>
        private static T Checked<T>(T result) where T : SessionBasicResult
        {
            if (!result.Success)
            {
                throw new InvalidOperationException(result.ErrorMessage);
            }

            return result;
        }
    }
}
