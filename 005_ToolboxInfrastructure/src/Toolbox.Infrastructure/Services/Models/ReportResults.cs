using System.Collections.Generic;
using Toolbox.General.Metadata;
using Toolbox.Shared.Reporting.File;

namespace Toolbox.Infrastructure.Services.Models
{
    /// <summary>
    /// A collection of results of a "context Execute report" operation.
    /// </summary>
    public class ReportResults
    {
        private readonly IEnumerable<IReportFile> _reportFiles;
        private readonly IReadOnlyDictionary<int, Description> _predictionDescriptions;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportResults"/> class. 
        /// Default ctor.
        /// </summary>
        public ReportResults()
        {
            _reportFiles = new List<ReportFile>();
            _predictionDescriptions = new Dictionary<int, Description>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportResults" /> class.
        /// </summary>
        /// <param name="reportFiles">The reportFiles.</param>
        public ReportResults(IEnumerable<IReportFile> reportFiles, IReadOnlyDictionary<int, Description> predictionDescriptions)
        {
            // The caller's sequence is kept, not copied, so changes to it show through
            // ReportFiles. Null becomes an empty list, so ReportFiles is never null.
            _reportFiles = reportFiles ?? new List<ReportFile>();
            // The dictionary is copied, so later changes to the caller's dictionary do not show
            // here. Null becomes an empty dictionary.
            _predictionDescriptions = predictionDescriptions != null
                ? new Dictionary<int, Description>(predictionDescriptions)
                : new Dictionary<int, Description>();
        }

        /// <summary>
        /// Report files context results.
        /// </summary>
        public IEnumerable<IReportFile> ReportFiles => _reportFiles;

        public IReadOnlyDictionary<int, Description> PredictionDescriptions => _predictionDescriptions;
    }
}
