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

        /// <summary>
        /// The caption of the list with its gap filling state
        /// </summary>
        string GapStateCaption { get; }

        /// <summary>
        /// The gap filling session shown for the list, null when none
        /// </summary>
        IGapFillingSession ActiveGapFillingSession { get; }
    }
}
