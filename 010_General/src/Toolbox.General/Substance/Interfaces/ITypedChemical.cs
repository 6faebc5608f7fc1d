using Toolbox.General.Chemical;
namespace Toolbox.General.Substance
{
    /// <summary>
    /// Chemical with SubstanceType.
    /// If RSmiles is not null, chemical consits of constituent(s)
    /// </summary>
    public interface ITypedChemical
    {
        /// <summary>
        /// Chemical's substance type
        /// </summary>        
        SubstanceType SubstanceType { get; }

        /// <summary>
        /// Constituents if chemical is multiconstituent
        /// </summary>        
        string RSmiles { get; }
    }
}
