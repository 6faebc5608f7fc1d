/*
 * Bit flags choosing which result caches to use; None is zero and each cache has its own bit.
 */
using System;

namespace Toolbox.General.Server
{
    [Serializable]
    [Flags]
    public enum CacheOptions
    {
        None = 0x0,
        UseProfilingCache = 0x01,
        UseMetabolismCache = 0x02,
        UseCalculatorCache = 0x04,
        UseExternalCalculatorCache = 0x08
    }
}
