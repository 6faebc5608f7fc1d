using System;
using RENDALOR.OptionsDefinitions.Abstraction;

namespace RENDALOR.OptionsDefinitions
{
    public class OptionsUpdatedEventArgs : EventArgs
    {
        public OptionsUpdatedEventArgs(IOption option)
        {
            Option = option;
        }

        /// <summary>Gets the options the values were taken from.</summary>
        public IOption Option { get; }
    }
}
