/*
 * Serializable kinds of supplementary report content: a PDF report, target profiles, data
 * matrices, QSAR sets and a justification document, numbered from zero.
 */
using System;

namespace Toolbox.General.Reporting.Content
{
    [Serializable]
    public enum ReportSuppContentType
    {
        CcrfPdfReport,
        PredictionTargetProfiles,
        PredictionDataMatrix,
        ExportDataMatrix,
        CcrfDataMatrix,
        QsarTrainingSet,
        QsarTestSet,
        JustificationDocument
    }
}
