/*
 * Four serializable switches, each true by default, named for the profiling, metabolism,
 * calculator and external calculator caches.
 */
using System;

namespace Toolbox.General.Server
{
    [Serializable()]
    public class CachingOptions
    {
        public bool UseProfilingCache { get; set; } = true;
        public bool UseMetabolismCache { get; set; } = true;
        public bool UseCalculatorCache { get; set; } = true;
        public bool UseExternalCalculatorCache { get; set; } = true;
    }
}
