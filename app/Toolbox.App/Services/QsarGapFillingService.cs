using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree.Helpers;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.General.EndpointTree;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Views;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The QSARs for the data matrix's selected cell. The QSAR commands of a gap filling toolbar are not part of the
    /// program: nothing calls them, and they say so.
    /// </summary>
    [Export(typeof(IQsarGapFillingService))]
    public class QsarGapFillingService : IQsarGapFillingService
    {
        [Import]
        public IMainDataMatrix DataMatrix { get; set; }

        /// <summary>
        /// The QSARs whose endpoint is the selected cell's row, or a row below it.
        /// </summary>
        public Task<List<QsarToolboxObjectInfo>> SelectRelevantQsars(IEnumerable<QsarToolboxObjectInfo> qsars)
        {
            var path = DataMatrix.SelectedCell?.ResultProducer?.FullPath;
            var row = path == null ? null : new RigidPath(path);
            return Task.FromResult(qsars.Where(q => row != null && q.Position != null
                && EndpointMatchHelper.HardPathsMatch(row, q.Position.RigidPath) != EndpointPathMatchResult.NoMatch).ToList());
        }

        public Task<bool> ExecuteQsarAsync() => throw NotOffered();

        public Task<bool> CreateNewQsarAsync() => throw NotOffered();

        public Task<bool> EditExistingQsarAsync() => throw NotOffered();

        public Task<bool> DeleteQsar() => throw NotOffered();

        public Task<bool> ImportQsar() => throw NotOffered();

        public Task<bool> ExportQsar() => throw NotOffered();

        private static NotSupportedException NotOffered() => new NotSupportedException("The program has no QSAR toolbar.");
    }
}
