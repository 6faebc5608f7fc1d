/*
 * Serializable abstract base that leaves defaults, cloning, taking over values and comparison of
 * each option set to its subclasses.
 */
using System;
using RENDALOR.OptionsDefinitions.Abstraction;

namespace RENDALOR.OptionsDefinitions
{
    /// <summary>Base of the option sets.</summary>
    [Serializable]
    public abstract class Options : IOption
    {
        public abstract void SetDefaultOptions();

        public abstract object Clone();

        public abstract void Update(IOption option);

        public abstract bool IsDifferentFrom(IOption option);
    }
}
