using System;

namespace RENDALOR.Toolbox.CS.Declarations.Target
{
    /// <summary>
    /// Identifies a chemical of a list.
    /// </summary>
    public interface IChemicalId
    {
        Guid ChemId { get; }
    }
}
