/*
 * Carries a list's data matrix report request and its layout to the session call
 * CreateDataMatrixReport; its answer adds nothing to the shared report result of files and
 * left-out data.
 */
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.DataMatrix;
using Toolbox.Client.Declarations;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Reporting
{
    /// <summary>
    /// Makes the data matrix report of a list.
    /// </summary>
    public class CreateDataMatrixReportAPIParameters : SessionListParameters
    {
        public CreateDataMatrixReportAPIParameters(IChemicalList chemList, DataMatrixReportLayout layout)
            : base(chemList.Document.Id, chemList.Id)
        {
            Layout = layout;
        }

        public DataMatrixReportLayout Layout { get; }
    }

    public class CreateDataMatrixReportAPIResult : SessionReportAPIResult
    {
    }
}
