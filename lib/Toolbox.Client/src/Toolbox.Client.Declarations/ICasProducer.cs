using RENDALOR.Tools.IDNumbers;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// Gives the CAS number of a chemical.
    /// </summary>
    public interface ICasProducer : IResultProducer
    {
        CasNumber GatCasNumber(IChemical chemical);
    }
}
