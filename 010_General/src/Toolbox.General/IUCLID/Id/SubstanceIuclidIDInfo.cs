using System;

namespace Toolbox.General.IUCLID.Id
{
    /// <summary>The IUCLID ids of a substance touched by an IUCLID change.</summary>
    [Serializable]
    public class SubstanceIuclidIDInfo
    {
    }
}
