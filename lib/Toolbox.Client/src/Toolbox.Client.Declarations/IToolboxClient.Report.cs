using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.DataMatrix;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Client.Declarations.Report;
using Toolbox.General.Objects.Qsars;
using Toolbox.General.Reporting;
using Toolbox.General.UserData;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// The report layouts and information items of the session, and the QSARs and calculators that reports name.
    /// </summary>
    public partial interface IToolboxClient
    {
        /// <summary>
        /// The default layout of the report of the prediction, with the user data of each prediction it reports
        /// (or the server's message when the prediction cannot be reported).
        /// </summary>
        Task<ReportLayoutResult> GetDefaultPredictionPdfLayoutAsync(IChemical chemical, int dataId, IResultProducer resultProducer);

        /// <summary>
        /// The default layout and data of the QMRF report of the QSAR; both stay null when the QSAR has no QMRF to edit.
        /// </summary>
        void GetDefaultQmrfReportLayout(Guid qsarGuid, ref QmrfReportLayout layout, ref ToolboxQmrfData qmrfData);

        /// <summary>
        /// The default layout and user data of the category definition report of the list.
        /// </summary>
        void GetDefaultCcrfReportLayout(int documentId, int listId, out CcrfReportLayoutTB4 layout, out CategoryUserDataTB4 userData);

        DataMatrixReportLayout GetDefaultDataMatrixReportLayout(int documentId, int listId, bool includeMeasuredData, bool includePredictions);

        /// <summary>
        /// The information items that can be reported for the list (or for the prediction of it).
        /// </summary>
        Task<IEnumerable<InfoItemRef>> GetInfoItemsAsync(IChemicalList chemList, bool includeAvailable, bool includeListItems, int? predictionId);

        Task AddInfoItemAsync(IChemicalList chemList, IInformationItem infoItem);

        /// <summary>
        /// Replaces the list's information item that has the same id.
        /// </summary>
        Task UpdateInfoItemAsync(IChemicalList chemList, IInformationItem infoItem);

        Task RemoveInfoItemAsync(IChemicalList chemList, IInformationItem infoItem);
    }
}
