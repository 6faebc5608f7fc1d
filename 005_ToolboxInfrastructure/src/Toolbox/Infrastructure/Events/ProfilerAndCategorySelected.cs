using System;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Prism.Events;

namespace Toolbox.Infrastructure.Events
{
    /// <summary>
    /// Allows the selection of a profiler and category
    /// </summary>
    public class ProfilerAndCategorySelected : PubSubEvent<Tuple<ProfilerToolboxObjectInfo, string>>
    {
    }
}
