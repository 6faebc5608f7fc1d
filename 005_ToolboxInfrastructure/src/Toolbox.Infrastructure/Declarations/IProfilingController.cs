/*
 * Exposes the profiling and metabolism method selection models, apply and view-profiler commands,
 * and extra menu items built for a given toolbox object.
 */
using System.Collections;
using System.Collections.Generic;
using Toolbox.General.Objects;

namespace Toolbox.Infrastructure.Declarations
{
    public interface IProfilingController
    {
        IList<object> GetExtraMenuItems(IToolboxObjectInfo tbObjectInfo);

        Prism.Commands.DelegateCommand ApplyCommand { get; }

        Prism.Commands.DelegateCommand ViewProfilerCommand
        {
            get;
        }

        TTSC.ITwoTierSelection ProfilingMethods
        {
            get;
        }

        TTSC.ITwoTierSelection MetabolismsMethods
        {
            get;
        }

    }
}
