/*
 * Stereo handling modes numbered 1 to 4; the default zero value has no name.
 */
using System;

namespace Toolbox.General
{
    [Serializable]
    public enum StereoMode
    {
        AccountStereo = 1,
        IgnoreStereo = 2,
        AsItIs = 3,
        TautomericSet = 4
    }
}
