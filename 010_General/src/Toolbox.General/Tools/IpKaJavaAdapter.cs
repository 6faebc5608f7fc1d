using Toolbox.General.Data;
namespace Toolbox.General.Tools
{
    /// <summary>
    /// Adapter to communicate with the pkx library. It calculates acidic and basic PKA
    /// quanitities.
    /// </summary>
    public interface IpKaJavaAdapter
    {
        /// <summary>
        /// Structure with the calculation.
        /// </summary>
        IScalarData Calculate(string smiles, bool basicpka);
    }
}
