/*
 * Extends the init task with what server-side work on a target chemical needs: switches for the
 * calculator, profiling and metabolism caches, a calculation service, an object catalog and ways
 * to create chemicals from SMILES. CreateSubWorkTask returns the same interface, so these settings
 * stay reachable when the work is split up.
 */
using System.Collections.Generic;

namespace Toolbox.Docking.Api.Control
{
    using Toolbox.Docking.Api.Chemical;

    /// <summary>
    /// A task in which server side work (calculations, profiling, metabolism) runs for a target chemical.
    /// </summary>
    public interface ITbWorkTask : ITbInitTask
    {
        bool StereoMode { get; }

        bool UseCalculatorCache { get; }

        bool UseCalculatorExternalCache { get; }

        bool UseProfilingCache { get; }

        bool UseProfilingExternalCache { get; }

        bool UseMetabolismCache { get; }

        ITbCalcService CalcService { get; }

        Chemical TargetChemical { get; set; }

        ITbObjectCatalog ObjectCatalog { get; set; }

        Chemical CreateChemical(string nonCanonicSmiles, out string problem);

        Chemical CreateChemical(long cas, string nonCanonicSmiles, IEnumerable<string> names, out string problem);

        ITbWorkTask CreateSubWorkTask(string subTaskCaption, int subTaskMaxProgress, bool meaningfulProgress);
    }
}
