/*
 * Equatable set of a chemical's names: chemical name, IUPAC name, synonyms and an AllNames
 * sequence.
 */
using System;
using System.Collections.Generic;

namespace Toolbox.General.ChemId
{
    public interface IChemicalNames : IEquatable<IChemicalNames>
    {
        string ChemicalName { get; }
        string IupacName { get; }
        IEnumerable<string> Synonims { get; }
        IEnumerable<string> AllNames { get; }
    }
}
