using System;

namespace Toolbox.General.IUCLID.Id
{
    /// <summary>The IUCLID path of a substance, kept to link the substance back to IUCLID.</summary>
    [Serializable]
    public class IUCLIDIdPathLinkReady
    {
    }
}
