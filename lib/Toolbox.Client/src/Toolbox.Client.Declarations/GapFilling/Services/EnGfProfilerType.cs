using System;

namespace Toolbox.Client.Declarations.GapFilling.Services
{
    /// <summary>
    /// The kinds of profilers a gap filling's data sources come from (one bit each).
    /// </summary>
    [Flags]
    public enum EnGfProfilerType
    {
        None = 0,
        Endpoints = 1,
        Descriptors = 2,
        PropertiesDescriptors = 4
    }
}
