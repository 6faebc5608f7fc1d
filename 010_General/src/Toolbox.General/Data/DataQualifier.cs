/*
 * Qualifies a data value with a relation such as equal, bounds, circa or closed range; values 2
 * and 9 are skipped.
 */
using System;

namespace Toolbox.General.Data
{
    [Serializable]
    public enum DataQualifier
    {
        None = 0,
        Equal = 1   // = 
        , LessOrEqual = 3
        , Lower = 4 // <
        , Greater = 5 // >
        , GreaterOrEqual = 6
        , NotEqual = 7
        , Circa = 8 // ~ 
        , ClosedRange = 10 // v stream bol 2 je to doplnene
    }
}
