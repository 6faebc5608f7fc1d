/*
 * Adds to a substance source the read-only list of IUCLID identifier types its target entities
 * span.
 */
using Toolbox.General.Substance.QA;
using System.Collections.Generic;
namespace Toolbox.General.Substance
{
    public interface ISubstanceSourceEntity : ISubstanceSource
    {
        /// <summary>
        /// Target entity scope
        /// </summary>
        IReadOnlyList<IUCLID.IUCLIDIdType> TargetEntityScope { get; }
    }
}
