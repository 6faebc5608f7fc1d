/*
 * Compares IUCLID source infos by Name alone, so sources with the same name count as one.
 */
using System.Collections;
using System.Collections.Generic;
using Toolbox.General.Data;

namespace Toolbox.General.Substance
{
  public class IIUCLIDSourceInfoNameComparer : IEqualityComparer<IIUCLIDSourceInfo>
  {
    /// <summary>
    /// Neither argument may be null; names are compared with ordinal, case-sensitive string
    /// equality.
    /// </summary>
    public bool Equals(IIUCLIDSourceInfo x, IIUCLIDSourceInfo y)
    {
      return x.Name == y.Name;
    }

    public int GetHashCode(IIUCLIDSourceInfo obj)
    {
      return obj.Name.GetHashCode();
    }
  }
}
