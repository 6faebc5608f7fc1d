using RENDALOR.Toolbox.CS.Declarations.GapFilling;
using Toolbox.Client.Declarations.GapFilling;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// A chemical list holding a gap filling state
    /// </summary>
    public interface IGapFillingStateList : IChemicalList
    {
        GapFillingStateInformation StateInformation { get; }

        IGapFillingSession ActiveGapFillingSession { get; }
    }
}
