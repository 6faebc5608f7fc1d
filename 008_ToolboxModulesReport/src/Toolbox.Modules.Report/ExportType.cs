/*
 * Enumerates the four export kinds: SMI, SDF, CAS and DataMatrix.
 */
namespace Toolbox.Modules.Report
{
    public enum ExportType
    {
        SMI,
        SDF,
        CAS,
        DataMatrix
    }
}
