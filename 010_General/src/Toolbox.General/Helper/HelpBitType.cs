/*
 * Serializable help bit level: Information is 0 and Warning is 1.
 */
using System;

namespace Toolbox.General.Helper
{
    [Serializable]
    public enum HelpBitType { Information, Warning }
}
