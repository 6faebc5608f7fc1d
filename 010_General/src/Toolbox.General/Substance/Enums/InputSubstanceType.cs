using System;
namespace Toolbox.General.Substance
{
    /// <summary>
    /// List of possible input substance types. Replicated from Toolbox.General.Chemical.SubstanceType.
    /// </summary>
    [Serializable]
    public enum InputSubstanceType
    {
        /// <summary>
        /// Unknown substance type
        /// </summary>
        Unknown = 0x00000000,
        /// <summary>
        /// Monoconstituent substance
        /// </summary>
        MonoConstituent = 0x00000001,
        /// <summary>
        /// Multiconstituent substance
        /// </summary>
        MultiConstituent = 0x00000002,
        /// <summary>
        /// Polymer
        /// </summary>
        Polymer = 0x00000003,
        /// <summary>
        /// UVCB
        /// </summary>
        Uvcb = 0x00000004,
        /// <summary>
        /// Microrganism
        /// </summary>
        Microorganism = 0x00000005,
        /// <summary>
        /// Other substance
        /// </summary>
        Other = 0x000000FF
    }
}
