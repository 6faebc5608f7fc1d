/*
 * Marks a type that exposes a CasNumber through its Cas property.
 */
using RENDALOR.Tools.IDNumbers;

namespace Toolbox.General.ChemId
{
    public interface ICasRegistred
    {
        CasNumber Cas { get; }
    }
}
