/*
 * Ranks, compares, parses and formats `DataQualifier` values. It also maps them one-to-one to and
 * from `TbDataQualifier`. `Min` and `Max` order qualifiers by their position in the `MinToMax`
 * list, not by their numeric enum values. `FromString` tries the symbol table first, then the enum
 * names, and then, only on request, `FromAltString` with its word table. The static constructor
 * runs `ToText` over every enum value, so the whole class depends on `ToText` having a case for
 * each member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Toolbox.Docking.Api.Data;

namespace Toolbox.General.Data;

public static class DataQualifierExtensions
{
    /// <summary>
    /// Returns the qualifier that comes earliest in `MinToMax`, or `None` for a null or empty
    /// sequence. For example, {Equal, Lower} gives indices 5 and 0, so the result is Lower.
    /// </summary>
    public static DataQualifier Min(this IEnumerable<DataQualifier> qualifiers)
    {
        // Materialized once so that the emptiness check and the ranking do not enumerate the
        // source twice.
        var quals = qualifiers?.ToList();
        if (quals == null || !quals.Any())
        {
            return DataQualifier.None;
        }
        var minIndex = quals.Min(q => MinToMax.IndexOf(q));
        return MinToMax[minIndex];
    }
    /// <summary>
    /// Mirror of `Min`: picks the latest position in `MinToMax`. {Equal, Lower} gives Equal, and
    /// {None, Circa} gives None, because None is at index 4 and Circa is at index 2.
    /// </summary>
    public static DataQualifier Max(this IEnumerable<DataQualifier> qualifiers)
    {
        var quals = qualifiers?.ToList();
        if (quals == null || !quals.Any())
        {
            return DataQualifier.None;
        }
        var maxIndex = quals.Max(q => MinToMax.IndexOf(q));
        return MinToMax[maxIndex];
    }
    /// <summary>
    /// Ordering used by `Min` and `Max`, from the lowest to the highest. `None` sits between
    /// `NotEqual` and `Equal`, so it outranks Circa, NotEqual and every "less" qualifier.
    /// </summary>
    private static readonly List<DataQualifier> MinToMax = new List<DataQualifier>
    {
        DataQualifier.Lower,
        DataQualifier.LessOrEqual,
        DataQualifier.Circa,
        DataQualifier.NotEqual,
        DataQualifier.None,
        DataQualifier.Equal,
        DataQualifier.ClosedRange,
        DataQualifier.GreaterOrEqual,
        DataQualifier.Greater
    };
    /// <summary>
    /// Maps each member to the member of the same name. Any value without a case throws
    /// `ArgumentOutOfRangeException`.
    /// </summary>
    public static DataQualifier ToDataQualifier(this TbDataQualifier tbDataQualifier)
    {
        switch (tbDataQualifier)
        {
            case TbDataQualifier.None: return DataQualifier.None;
            case TbDataQualifier.Equal: return DataQualifier.Equal;
            case TbDataQualifier.LessOrEqual: return DataQualifier.LessOrEqual;
            case TbDataQualifier.Lower: return DataQualifier.Lower;
            case TbDataQualifier.Greater: return DataQualifier.Greater;
            case TbDataQualifier.GreaterOrEqual: return DataQualifier.GreaterOrEqual;
            case TbDataQualifier.NotEqual: return DataQualifier.NotEqual;
            case TbDataQualifier.Circa: return DataQualifier.Circa;
            case TbDataQualifier.ClosedRange: return DataQualifier.ClosedRange;
            default: throw new ArgumentOutOfRangeException(nameof(tbDataQualifier), tbDataQualifier, null);
        }
    }

    /// <summary>
    /// Inverse of `ToDataQualifier`, with the same one-to-one name mapping and the same throw for
    /// unlisted values.
    /// </summary>
    public static TbDataQualifier ToTbDataQualifier(this DataQualifier dataQualifier)
    {
        switch (dataQualifier)
        {
            case DataQualifier.None: return TbDataQualifier.None;
            case DataQualifier.Equal: return TbDataQualifier.Equal;
            case DataQualifier.LessOrEqual: return TbDataQualifier.LessOrEqual;
            case DataQualifier.Lower: return TbDataQualifier.Lower;
            case DataQualifier.Greater: return TbDataQualifier.Greater;
            case DataQualifier.GreaterOrEqual: return TbDataQualifier.GreaterOrEqual;
            case DataQualifier.NotEqual: return TbDataQualifier.NotEqual;
            case DataQualifier.Circa: return TbDataQualifier.Circa;
            case DataQualifier.ClosedRange: return TbDataQualifier.ClosedRange;
            default: throw new ArgumentOutOfRangeException(nameof(dataQualifier), dataQualifier, null);
        }
    }

    /// <summary>
    /// Word spellings read only by `FromAltString`. The keys are matched with the default
    /// case-sensitive string comparer, so "ca" does not match "CA".
    /// </summary>
    private static readonly Dictionary<string, DataQualifier> AltCorrespondence = new Dictionary<string, DataQualifier>()
    {
        { "LESS_THAN", DataQualifier.Lower },
        { "GREATER_THAN", DataQualifier.Greater },
        { "CA", DataQualifier.Circa },
        { "GREATER_THAN_OR_EQUAL", DataQualifier.GreaterOrEqual },
        { "LESS_THAN_OR_EQUAL", DataQualifier.LessOrEqual },
    };
    
    /// <summary>
    /// Symbol spellings read first by `FromString`. Several spellings share one qualifier: "=" and
    /// "==" both give Equal, "~" and "ca." both give Circa, and "&lt;=" and "≤" both give
    /// LessOrEqual.
    /// </summary>
    private static readonly Dictionary<string, DataQualifier> Corespondace = new Dictionary<string, DataQualifier>()
    {
        { "<", DataQualifier.Lower },
        { ">", DataQualifier.Greater },
        { "=", DataQualifier.Equal },
        { "==", DataQualifier.Equal },
        { "~", DataQualifier.Circa },
        { "ca.", DataQualifier.Circa },
        { ">=", DataQualifier.GreaterOrEqual },
        { "<=", DataQualifier.LessOrEqual },
        { "≤", DataQualifier.LessOrEqual },
        { "≥", DataQualifier.GreaterOrEqual },
        { "≠", DataQualifier.NotEqual },
        { "!=", DataQualifier.NotEqual },
        { "<>", DataQualifier.NotEqual }
    };
    
    /// <summary>
    /// Calls `ToText` for every enum member. An enum member with no case there throws during type
    /// initialization, so no method of this class can be used until the gap is closed.
    /// </summary>
    static DataQualifierExtensions()
    {
        var values = Enum.GetValues(typeof(DataQualifier)).Cast<DataQualifier>();
        foreach (var dataQualifier in values)
        {
            ToText(dataQualifier);
        }
    }

    /// <summary>
    /// Treats `None` and `Equal` as interchangeable in either order. All other pairs must be
    /// identical to match.
    /// </summary>
    public static bool EqualQualifiers(this DataQualifier a, DataQualifier b)
    {
        if (a == b)
        {
            return true;
        }
        if (a == DataQualifier.Equal && b == DataQualifier.None)
        {
            return true;
        }
        return b == DataQualifier.Equal && a == DataQualifier.None;
    }

    /// <summary>
    /// The word table is consulted first. The fallback is a case-insensitive enum-name parse, so
    /// "greater" gives Greater. `IsDefined` rejects numeric strings such as "99" that `TryParse`
    /// would otherwise accept as out-of-range values. Anything unmatched returns `None`.
    /// </summary>
    public static DataQualifier FromAltString(this string stringQualifier)
    {
        if (string.IsNullOrEmpty(stringQualifier))
        {
            return DataQualifier.None;
        }
        if (AltCorrespondence.TryGetValue(stringQualifier, out var find))
        {
            return find;
        }
        if (Enum.TryParse<DataQualifier>(stringQualifier, true, out var result) &&
            Enum.IsDefined(typeof(DataQualifier), result))
        {
            return result;
        }
        return DataQualifier.None;
    }
    /// <summary>
    /// For example, "≤" gives LessOrEqual from the table and "circa" gives Circa from the enum
    /// parse. "LESS_THAN" gives `None` unless `withAlternativeCheck` is true, in which case it
    /// gives Lower.
    /// </summary>
    public static DataQualifier FromString(this string stringQualifier, bool withAlternativeCheck = false)
    {
        if (string.IsNullOrEmpty(stringQualifier))
        {
            return DataQualifier.None;
        }
        if (Corespondace.TryGetValue(stringQualifier, out var find))
        {
            return find;
        }
        if (Enum.TryParse<DataQualifier>(stringQualifier, true, out var result) &&
            Enum.IsDefined(typeof(DataQualifier), result))
        {
            return result;
        }
        if (!withAlternativeCheck)
        {
            return DataQualifier.None;
        }
        return FromAltString(stringQualifier);
    }

    /// <summary>
    /// Returns the same seven qualifiers whatever the argument; Circa and None are left out.
    /// </summary>
    public static IEnumerable<DataQualifier> GetSearchRelated(this DataQualifier qualifier)
    {
        return new[]
        {
            DataQualifier.Lower,
            DataQualifier.Greater,
            DataQualifier.Equal,
            DataQualifier.GreaterOrEqual,
            DataQualifier.LessOrEqual,
            DataQualifier.NotEqual,
            DataQualifier.ClosedRange
        };
    }

    /// <summary>
    /// Every symbol returned here parses back through `FromString` to the same qualifier, with two
    /// exceptions. "in range" falls through to `None`. `None`'s empty string is also read back as
    /// `None`.
    /// </summary>
    public static string ToText(this DataQualifier qualifier)
    {
        switch (qualifier)
        {
            case DataQualifier.Lower: return "<";
            case DataQualifier.Greater: return ">";
            case DataQualifier.Equal: return "=";
            case DataQualifier.Circa: return "ca.";
            case DataQualifier.LessOrEqual: return "≤";
            case DataQualifier.GreaterOrEqual: return "≥";
            case DataQualifier.NotEqual: return "≠";
            case DataQualifier.None: return "";
            case DataQualifier.ClosedRange: return "in range";
            default: throw new ArgumentOutOfRangeException(nameof(DataQualifier), qualifier, null);
        }
    }

    /// <summary>
    /// Converts DataQualifier enum-value to short int.
    /// </summary>
    /// <param name="qualifier">Qualifier.</param>
    public static short ToSmallInt(this DataQualifier qualifier)
    {
        // Uses the enum's underlying number, not its position in `MinToMax`.
        int dataIndex = (int)qualifier;

        return (short)dataIndex;
    }
    
    /// <summary>
    /// Swaps the direction of the four inequality qualifiers, so that Lower becomes Greater and
    /// LessOrEqual becomes GreaterOrEqual. Equal, NotEqual, Circa, None and ClosedRange have no
    /// direction and come back unchanged.
    /// </summary>
    public static DataQualifier GetReversedDataQualifier(this DataQualifier originalQualifier)
    {
        switch (originalQualifier)
        {
            case DataQualifier.LessOrEqual:
                return DataQualifier.GreaterOrEqual;
            case DataQualifier.Lower:
                return DataQualifier.Greater;
            case DataQualifier.Greater:
                return DataQualifier.Lower;
            case DataQualifier.GreaterOrEqual:
                return DataQualifier.LessOrEqual;
            default:
                return originalQualifier;
        }
    }
}
