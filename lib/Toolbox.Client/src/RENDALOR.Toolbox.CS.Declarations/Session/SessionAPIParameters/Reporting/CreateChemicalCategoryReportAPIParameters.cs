/*
 * Carries a list's category definition report request, with its layout and the user's category
 * data, to the session call CreateChemicalCategoryReport; the report comes back in the shared
 * report result.
 */
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using Toolbox.Client.Declarations;
using Toolbox.General.UserData;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Reporting
{
    /// <summary>
    /// Makes the category definition (CCRF) report of a list.
    /// </summary>
    public class CreateChemicalCategoryReportAPIParameters : SessionListParameters
    {
        /// <summary>
        /// Only the document and list ids of chemList are kept, not the list object itself.
        /// </summary>
        public CreateChemicalCategoryReportAPIParameters(IChemicalList chemList, CcrfReportLayoutTB4 layout, CategoryUserDataTB4 userData)
            : base(chemList.Document.Id, chemList.Id)
        {
            Layout = layout;
            UserData = userData;
        }

        public CcrfReportLayoutTB4 Layout { get; }

        public CategoryUserDataTB4 UserData { get; }
    }

    public class CreateChemicalCategoryReportAPIResult : SessionReportAPIResult
    {
    }
}
