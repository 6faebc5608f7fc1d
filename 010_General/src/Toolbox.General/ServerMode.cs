/*
 * Distinguishes single-user from multi-user server operation, with explicit values 0 and 1.
 */
using System;

namespace Toolbox.General
{
    [Serializable]
    public enum ServerMode
    {
        SingleUser = 0 ,
        MultiUser = 1
    }
}
