/*
 * Cache entry wrapping a DataMatrixReportLayout under a key made from the entry type name, a
 * document id and a list id.
 */
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.DataMatrix;
using Toolbox.UI.WPF.Controls.Wizard.LayoutCache;
using Toolbox.UI.WPF.Controls.Wizard.Wizards;

namespace Toolbox.Modules.Report.Cache
{
    public class DataMatrixReportLayoutCacheResult : BaseLayoutCacheResult
    {
        private readonly DataMatrixReportLayout _dataMatrixReportLayout;

        public DataMatrixReportLayout DataMatrixReportLayout => _dataMatrixReportLayout;

        public DataMatrixReportLayoutCacheResult(int documentId, int listId, DataMatrixReportLayout dataMatrixReportLayout)
        {
            base.Key = GetKey(documentId, listId);
            _dataMatrixReportLayout = dataMatrixReportLayout;
        }

        /// <summary>
        /// Same key shape as the Ccrf entry but with this type's name, so both can be cached for
        /// one document and list without the keys clashing.
        /// </summary>
        public static string GetKey(int documentId, int listId)
        {
            return $"Type:{typeof(DataMatrixReportLayoutCacheResult).ToString()}DocID:{documentId}ListID:{listId}";
        }
    }
}
