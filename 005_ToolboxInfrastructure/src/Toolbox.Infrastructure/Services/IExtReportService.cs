using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.DataMatrix;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using System.Threading.Tasks;
using Toolbox.Client.Declarations;
using Toolbox.General.UserData;

namespace Toolbox.Infrastructure.Services
{
    /// <summary>
    /// An interface that operates on toolbox objects to support 'Ext' reporting
    /// </summary>
    public interface IExtReportService
    {
        /// <summary>
        /// Reports a <paramref name="chemList"/> as a data matrix
        /// </summary>
        /// <param name="chemList">The chemical list</param>
        /// <param name="document">The doucment</param>
        /// <param name="reportLayout">The report layout</param>
        /// <param name="skipWizard">When false, forces the user to use the Data Matrix wizard</param>
        Task ExtReportDataMatrix(IChemicalList chemList, IDocument document, DataMatrixReportLayout reportLayout, bool skipWizard);

        /// <summary>
        /// Reports a <paramref name="chemList"/> as a category definition report
        /// </summary>
        /// <param name="chemList">The chemical list</param>
        /// <param name="document">The doucment</param>
        /// <param name="layout">The report layout</param>
        /// <param name="userData">The user data</param>
        /// <param name="skipWizard">When false, forces the user to use the Category Definition Report wizard</param>
        Task ExtReportCcrf(IChemicalList chemList, IDocument document, CcrfReportLayoutTB4 layout, CategoryUserDataTB4 userData, bool skipWizard);
    }
}
