/*
 * An InputSubstance carrying a fixed Guid identity set at construction; its text form shows the
 * CAS number, the SMILES and all names joined by "|".
 */
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace Toolbox.General.Substance
{
  [Serializable]
  public class SubstanceInfo : InputSubstance
  {

    public readonly Guid UniqueId;
    public SubstanceInfo(Guid tbId, long cas, string name, string smiles, int? substanceId = null)
      : base(cas, name, smiles)
    {
      UniqueId = tbId;
    }

    public override string ToString()
    {
      return $"CAS: {Cas}; SMILES: {Smiles}; Names: {string.Join("|", AllNames)}";
    }

  }
}
