/*
 * Typed front end over WizardLayoutCache for four kinds of report layout. Each Cache overload
 * wraps its arguments in the matching cache-result class and passes it to base.Cache. Each getter
 * rebuilds the key through that class's static GetKey and reads base.GetFromCache. Callers must
 * pass the same ids when storing and fetching, or the lookup misses.
 */
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.DataMatrix;
using System;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Report;
using Toolbox.General.Objects.Qsars;
using Toolbox.UI.WPF.Controls.Wizard.LayoutCache;
using Toolbox.UI.WPF.Controls.Wizard.Wizards;
using Toolbox.General.UserData;

namespace Toolbox.Modules.Report.Cache
{
    public class ReportLayoutCache : WizardLayoutCache
    {
        public void Cache(IChemical chem, int predictionId, IResultProducer treePosition, ReportLayoutResult predictionReportLayoutResult)
        {
            PredictionLayoutCacheResult item = new PredictionLayoutCacheResult(chem, predictionId, treePosition, predictionReportLayoutResult);
            base.Cache(item);
        }

        public void Cache(int documentId, int listId, CcrfReportLayoutTB4 reportLayout, CategoryUserDataTB4 categoryUserData)
        {
            CcrfLayoutCacheResult item = new CcrfLayoutCacheResult(documentId, listId, reportLayout, categoryUserData);
            base.Cache(item);
        }

        public void Cache(Guid qsarGuid, QmrfReportLayout qmrfReportLayout, ToolboxQmrfData qmrfData)
        {
            QmrfLayoutCacheResult item = new QmrfLayoutCacheResult(qsarGuid, qmrfReportLayout, qmrfData);
            base.Cache(item);
        }

        /// <summary>
        /// A layout with UseOnlyLoadedData set is not handed to base.Cache. This call therefore
        /// stores nothing that GetDataMatrixReportLayout could later return. A null layout throws
        /// NullReferenceException here.
        /// </summary>
        public void Cache(int documentId, int listId, DataMatrixReportLayout dataMatrixReportLayout)
        {
            if (!dataMatrixReportLayout.UseOnlyLoadedData)
            {
                DataMatrixReportLayoutCacheResult item = new DataMatrixReportLayoutCacheResult(documentId, listId, dataMatrixReportLayout);
                base.Cache(item);
            }
        }

        /// <summary>
        /// On a miss this returns null through the null-conditional after the as cast, rather than
        /// a bool with out values like the Ccrf and Qmrf getters.
        /// </summary>
        public ReportLayoutResult GetPredictionPdfLayout(IChemical chem, int predictionId, IResultProducer treePosition)
        {
            string key = PredictionLayoutCacheResult.GetKey(chem, predictionId, treePosition);
            return (base.GetFromCache(key) as PredictionLayoutCacheResult)?.PredictionReportLayoutResult;
        }

        /// <summary>
        /// Both out values are set to null first, so a miss returns false with both left null. On a
        /// hit the entry is cast back to CcrfLayoutCacheResult, the type whose GetKey built the
        /// key.
        /// </summary>
        public bool GetCcrfReportLayout(int documentId, int listId, out CcrfReportLayoutTB4 reportLayout, out CategoryUserDataTB4 categoryUserData)
        {
            reportLayout = null;
            categoryUserData = null;
            string key = CcrfLayoutCacheResult.GetKey(documentId, listId);
            BaseLayoutCacheResult baseLayoutCacheResult = base.GetFromCache(key);
            if (baseLayoutCacheResult == null)
            {
                return false;
            }
            reportLayout = (baseLayoutCacheResult as CcrfLayoutCacheResult).ReportLayout;
            categoryUserData = (baseLayoutCacheResult as CcrfLayoutCacheResult).CategoryUserData;
            return true;
        }

        /// <summary>
        /// Same pattern as GetCcrfReportLayout, keyed by the Guid alone.
        /// </summary>
        public bool GetQmrfReportLayout(Guid qsarGuid, out QmrfReportLayout reportLayout, out ToolboxQmrfData qmrfData)
        {
            reportLayout = null;
            qmrfData = null;
            string key = QmrfLayoutCacheResult.GetKey(qsarGuid);
            BaseLayoutCacheResult baseLayoutCacheResult = base.GetFromCache(key);
            if (baseLayoutCacheResult == null)
            {
                return false;
            }
            reportLayout = (baseLayoutCacheResult as QmrfLayoutCacheResult).ReportLayout;
            qmrfData = (baseLayoutCacheResult as QmrfLayoutCacheResult).QmrfData;
            return true;
        }

        /// <summary>
        /// Returns null when nothing is cached under the key.
        /// </summary>
        public DataMatrixReportLayout GetDataMatrixReportLayout(int documentId, int listId)
        {
            string key = DataMatrixReportLayoutCacheResult.GetKey(documentId, listId);
            return (base.GetFromCache(key) as DataMatrixReportLayoutCacheResult)?.DataMatrixReportLayout;
        }
    }
}
