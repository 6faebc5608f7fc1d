/*
 * Empty serializable abstract base; ToolboxQmrf derives from it.
 */
using System;

namespace Toolbox.General.Objects.Qsars
{
    [Serializable]
    public abstract class UserData
    {
        protected UserData()
        {
        }
    }
}
