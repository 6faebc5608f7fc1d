using System;

namespace Toolbox.General.IUCLID.Id
{
    /// <summary>An IUCLID id as the Toolbox server stores it for a chemical.</summary>
    [Serializable]
    public class IUCLIDIdRawToolboxId
    {
    }
}
