/*
 * Cache entry holding a Ccrf report layout together with its category user data. It is stored
 * under a key built from a document id and a list id, so ReportLayoutCache can find it again.
 */
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using Toolbox.UI.WPF.Controls.Wizard.LayoutCache;
using Toolbox.UI.WPF.Controls.Wizard.Wizards;

namespace Toolbox.Modules.Report.Cache
{
    public class CcrfLayoutCacheResult : BaseLayoutCacheResult
    {
        private readonly CcrfReportLayoutTB4 _ccrfLayout;

        private readonly Toolbox.General.UserData.CategoryUserDataTB4 _categoryUserDataTB4;

        public CcrfReportLayoutTB4 ReportLayout => _ccrfLayout;

        public Toolbox.General.UserData.CategoryUserDataTB4 CategoryUserData => _categoryUserDataTB4;

        public CcrfLayoutCacheResult(int documentId, int listId, CcrfReportLayoutTB4 reportLayout, Toolbox.General.UserData.CategoryUserDataTB4 categoryUserData)
        {
            base.Key = GetKey(documentId, listId);
            _ccrfLayout = reportLayout;
            _categoryUserDataTB4 = categoryUserData;
        }

        /// <summary>
        /// Example: GetKey(5, 7) gives
        /// "Type:Toolbox.Modules.Report.Cache.CcrfLayoutCacheResultDocID:5ListID:7". The embedded
        /// type name keeps this key apart from other entry types cached for the same document and
        /// list pair.
        /// </summary>
        public static string GetKey(int documentId, int listId)
        {
            return $"Type:{typeof(CcrfLayoutCacheResult)}DocID:{documentId}ListID:{listId}";
        }
    }
}
