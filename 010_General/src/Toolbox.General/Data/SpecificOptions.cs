/*
 * Wraps a single options string whose equality and hash ignore case under the invariant culture,
 * so instances differing only in letter case compare equal. Copies and clones duplicate just that
 * string.
 */
using System;

namespace Toolbox.General.Data
{
  [Serializable]
  public class SpecificOptions : ICloneable
  {
    private string _options = "";

    public SpecificOptions() {}

    public SpecificOptions(SpecificOptions other)
    {
      Options = other.Options;
    }

    public string Options
    {
      get { return _options; }
      set { _options = value;  }
    }

    public virtual object Clone()
    {
      return new SpecificOptions { Options = _options };
    }

    public override string ToString()
    {
      return _options;
    }

    public override bool Equals(object obj)
    {
      var scalarData= (obj as SpecificOptions);
      return Equals(scalarData);
    }

    public bool Equals(SpecificOptions other)
    {
      if (other == null) return false;
      // Two null option strings count as equal; null against non-null does not.
      if (Options == null) return other.Options == null;
      return Options.Equals(other.Options, StringComparison.InvariantCultureIgnoreCase);
    }

    public override int GetHashCode()
    {
      // Null is hashed as the empty string, and the same case-insensitive comparer as Equals keeps
      // equal instances on equal hashes.
      string stringRepresentation = (ToString() ?? String.Empty);
      return StringComparer.InvariantCultureIgnoreCase.GetHashCode(stringRepresentation);
    }
  }
}
