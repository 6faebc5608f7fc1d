using System;

namespace RENDALOR.OptionsDefinitions.Abstraction
{
    /// <summary>A set of options that the options dialog edits on a clone and copies back.</summary>
    public interface IOption : ICloneable
    {
        void SetDefaultOptions();

        /// <summary>Takes over the values of <paramref name="option"/>.</summary>
        void Update(IOption option);

        bool IsDifferentFrom(IOption option);
    }
}
