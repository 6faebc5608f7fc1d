using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Profiling
{
    /// <summary>
    /// Profiles one chemical, outside the session's documents: the categories a profiler puts it (and its metabolites) into.
    /// </summary>
    public class GetCategoriesForASingleChemicalStatelessAPIParameters : SessionBasicParameters
    {
        public GetCategoriesForASingleChemicalStatelessAPIParameters(TaskChem chemical, IProfilerToolboxObjectInfo profiler, string options, IMetabolismToolboxObjectInfo metabolism)
        {
            Chemical = chemical;
            Profiler = profiler;
            Options = options;
            Metabolism = metabolism;
        }

        public TaskChem Chemical { get; }

        public IProfilerToolboxObjectInfo Profiler { get; }

        /// <summary>
        /// Gets the profiler's options, or null for its defaults.
        /// </summary>
        public string Options { get; }

        /// <summary>
        /// Gets the metabolism whose products are profiled too, or null.
        /// </summary>
        public IMetabolismToolboxObjectInfo Metabolism { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetCategoriesForASingleChemicalStatelessAPIParameters"/>.
    /// </summary>
    public class GetCategoriesForASingleChemicalStatelessAPIResult : SessionBasicResult
    {
        /// <summary>
        /// Gets or sets the categories of the chemical and of its metabolites.
        /// </summary>
        public IReadOnlyList<string> AllCategories { get; set; }

        /// <summary>
        /// Gets or sets the categories of each chemical profiled (the chemical and its metabolites), by its id.
        /// </summary>
        public Dictionary<Guid, List<string>> Categories { get; set; }
    }
}
