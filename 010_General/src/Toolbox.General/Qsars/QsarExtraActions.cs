/*
 * Holds the GUID and display caption for the QSAR domain-explanation extra action, and a caption
 * for the profiler-result explanation.
 */
using System;

namespace Toolbox.General.Qsars
{
    public static class QsarExtraActions
    {
        public static readonly Guid ExplainDomainWithMessageGuid = new Guid("14a253ca-448e-4f8e-be7c-a15e1939b058"); 
        public static readonly string ExplainDomainWithMessageCaption = "Explain QSAR domain";

        public static readonly string ExplainProfilerPredictionExtraActionCaption = "Explain profiler QSAR result";
    }
}
