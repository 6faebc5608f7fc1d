/*
 * Serializable relevancy level, from None at zero to Disabled at four.
 */
using System;

namespace Toolbox.General.Relevancy
{
    [Serializable]
    public enum RelevancyType { None, Plausible, PlausibleAlways, Suitable, Disabled }
}
