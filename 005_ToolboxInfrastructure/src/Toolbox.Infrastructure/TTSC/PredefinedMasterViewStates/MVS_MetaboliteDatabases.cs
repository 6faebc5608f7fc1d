/*
 * Metabolite database view that adds nothing to its base, so it offers only the name sort.
 */
using System;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates
{
    public class MVS_MetaboliteDatabases : BasicTTSCMasterViewDecoratorState
    {
        public MVS_MetaboliteDatabases(Guid id = default) : base(id)
        {
        }
    }
}
