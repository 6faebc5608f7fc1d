using System;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Options
{
    /// <summary>
    /// The options of a descriptor's calculator, as the calculator's options module writes them.
    /// </summary>
    public class SpecificOptions : ICloneable
    {
        public string Options { get; set; }

        public virtual object Clone() => MemberwiseClone();

        public override bool Equals(object obj) => obj is SpecificOptions other && other.GetType() == GetType() && other.Options == Options;

        public override int GetHashCode() => (Options ?? string.Empty).GetHashCode();
    }
}
