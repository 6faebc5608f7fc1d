using System;
using System.Linq;
using Toolbox.General.Data;

namespace Toolbox.General.Substance
{
  public static class SubSourceEncode
  {
    /// <summary>
    /// Decode 'source' and 'subsource' from 'persistedDataSource'. 
    /// </summary>
    public static void DecodePersistedDataSource(string encodedDataSource, out string source, out string subSource)
    {
      // Empty pieces are dropped, so "##B" gives source "B" and no subsource. Pieces after the
      // second are ignored.
      var splitted = encodedDataSource.Split(
          new string[] { PersistedDataSourceDelimiter },
          StringSplitOptions.RemoveEmptyEntries)
        .ToArray();

      source = splitted.Length != 0 ? splitted[0] : null;
      subSource = splitted.Length > 1 ? splitted[1] : null;
    }

    /// <summary>
    /// Encode 'source' and 'subsource' to 'persistedDataSource'
    /// </summary>
    public static string EncodePersistedDataSource(string source, string subSource)
    {
      // A blank subsource yields the plain source, e.g. ("A", " ") gives "A", while ("A", "B")
      // gives "A##B".
      return string.IsNullOrWhiteSpace(subSource) ? source : source + PersistedDataSourceDelimiter + subSource;
    }

    /// <summary>
    /// used to separate source from subsource in IDataPoint PersistedDataSource property in Toolbox 
    /// </summary>
    public const string PersistedDataSourceDelimiter = "##";
  }
}
