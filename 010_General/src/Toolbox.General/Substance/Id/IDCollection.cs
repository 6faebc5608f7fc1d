/*
 * Stores a substance's numeric and text identifiers in hash sets that compare by name and value,
 * plus a plain list of IUCLID id paths. The sets and the list stay null until something is first
 * added, so readers such as IntegerIds, Cas and ToText check for null. AddIntId keeps at most one
 * CAS entry by removing the old one first, while other names may hold several values. ToText and
 * ToTextList render entries as "name:value", with integers before strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Tools.IDNumbers;
using Toolbox.General.IUCLID.Id;

namespace Toolbox.General.Substance.Id;

/// <summary>
/// Treats two ids as equal when both name and value match, and the hash XORs the hashes of the two
/// parts.
/// </summary>
public class IntegerIdEqualityComparer : IEqualityComparer<IntegerId>
{
    public static IntegerIdEqualityComparer Instance { get; } = new IntegerIdEqualityComparer();

    public bool Equals(IntegerId x, IntegerId y)
    {
        return x.Name == y.Name && x.Value == y.Value;
    }

    public int GetHashCode(IntegerId obj)
    {
        return obj.Name.GetHashCode() ^ obj.Value.GetHashCode();
    }
}

public class StringIdEqualityComparer : IEqualityComparer<StringId>
{
    public static StringIdEqualityComparer Instance { get; } = new StringIdEqualityComparer();

    public bool Equals(StringId x, StringId y)
    {
        return x.Name == y.Name && x.Value == y.Value;
    }

    public int GetHashCode(StringId obj)
    {
        return obj.Name.GetHashCode() ^ obj.Value.GetHashCode();
    }
}

[Serializable]
public class IDCollection : IIdCollection, IIUCLIDIds
{
    private HashSet<IntegerId> _intIds;

    private HashSet<StringId> _stringIds;

    private List<IIUCLIDIdPath> _iuclidIds;

    public long EC
    {
        // Returns the value of the first integer id carrying the EC name, or 0 when there is none.
        get { return IntegerIds.FirstOrDefault(x => x.Name == ToolboxConsts.ChemIdEc)?.Value ?? 0; }
    }

    public IDCollection()
    {
    }

    /// <summary>
    /// Empties both id sets but keeps them allocated, and leaves the IUCLID id list as it is.
    /// </summary>
    public void Clear()
    {
        _intIds?.Clear();
        _stringIds?.Clear();
    }

    /// <summary>
    /// Re-adds each id through AddIntId and AddStringId, so the CAS rule applies. A null source
    /// gives an empty collection.
    /// </summary>
    public IDCollection(IIdCollection other) : this()
    {
        if (other == null)
        {
            return;
        }

        foreach (var value in other.IntegerIds)
        {
            AddIntId(value.Name, value.Value);
        }

        foreach (var value in other.StringIds)
        {
            AddStringId(value.Name, value.Value);
        }
    }

    /// <summary>
    /// Builds the sets straight from the given ids, so unlike with AddIntId, more than one CAS
    /// entry can remain here.
    /// </summary>
    public IDCollection(ICollection<IntegerId> intIds, ICollection<StringId> stringIds)
    {
        _intIds = new HashSet<IntegerId>(intIds, IntegerIdEqualityComparer.Instance);
        _stringIds = new HashSet<StringId>(stringIds, StringIdEqualityComparer.Instance);
        _intIds.UnionWith(intIds);
        _stringIds.UnionWith(stringIds);
    }

    /// <summary>
    /// Returns the live set, or null when no integer id was ever added.
    /// </summary>
    public ICollection<IntegerId> IntIds
    {
        get
        {
            return _intIds;
        }
    }

    public ICollection<StringId> StrIds
    {
        get { return _stringIds; }
    }


    public bool IsEmpty
    {
        get
        {
            // Only the two id sets count here, not the IUCLID ids.
            return (_intIds == null || _intIds.Count == 0) && (_stringIds == null || _stringIds.Count == 0);
        }
    }

    public CasNumber Cas
    {
        get
        {
            if (_intIds != null)
            {
                var intid = _intIds.FirstOrDefault(x => x.Name == ToolboxConsts.ChemIdCas);

                // With no integer ids at all the result is NoCas. With ids but no CAS entry, or a
                // CAS of 0, the value 0 is cast instead.
                return (CasNumber)(intid == null || intid.Value == 0 ? 0 : intid.Value);
            }

            return CasNumber.NoCas;
        }
    }

    public IEnumerable<IntegerId> IntegerIds
    {
        get
        {
            if (_intIds == null)
            {
                yield break;
            }

            foreach (var value in _intIds)
            {
                yield return value;
            }
        }
    }

    public IEnumerable<StringId> StringIds
    {
        get
        {
            if (_stringIds == null)
            {
                yield break;
            }

            foreach (var value in _stringIds)
            {
                yield return value;
            }
        }
    }

    public IEnumerable<IIUCLIDIdPath> IUCLIDId => _iuclidIds ?? Enumerable.Empty<IIUCLIDIdPath>();

    public void SetCas(long? Cas)
    {
        AddIntId(ToolboxConsts.ChemIdCas, Cas);
    }

    public void AddIUCLIDId(IIUCLIDIdPath id)
    {
        if (_iuclidIds == null)
        {
            _iuclidIds = new List<IIUCLIDIdPath>();
        }

        _iuclidIds.Add(id);
    }

    /// <summary>
    /// A null value is ignored. For example, after SetCas(50) and then SetCas(71), only the CAS
    /// entry with 71 remains.
    /// </summary>
    public void AddIntId(string idName, long? idValue)
    {
        if (idValue == null)
        {
            return;
        }

        if (_intIds == null)
        {
            _intIds = new HashSet<IntegerId>(IntegerIdEqualityComparer.Instance);
        }

        if (idName == ToolboxConsts.ChemIdCas)
        {
            _intIds.RemoveWhere(x => x.Name == ToolboxConsts.ChemIdCas);
        }

        _intIds.Add(new IntegerId(idName, idValue.GetValueOrDefault()));
    }

    public void AddStringId(string idName, string idValue)
    {
        if (_stringIds == null)
        {
            _stringIds = new HashSet<StringId>(StringIdEqualityComparer.Instance);
        }

        // HashSet.Add drops an exact name-and-value duplicate without raising an error.
        _stringIds.Add(new StringId(idName, idValue));
    }


    public void Add(IIdCollection collection)
    {
        foreach (var id in collection.IntegerIds)
        {
            AddIntId(id.Name, id.Value);
        }

        foreach (var id in collection.StringIds)
        {
            AddStringId(id.Name, id.Value);
        }
    }


    /// <summary>
    /// Lazily yields the entries whose name is not in skipLabels. Order within each set follows
    /// HashSet enumeration.
    /// </summary>
    public IEnumerable<string> ToTextList(params string[] skipLabels)
    {
        if (_intIds != null && _intIds.Any())
        {
            foreach (var id in _intIds)
            {
                if (!skipLabels.Contains(id.Name))
                {
                    yield return id.Name + ":" + id.Value;
                }
            }
        }

        if (_stringIds != null && _stringIds.Any())
        {
            foreach (var id in _stringIds)
            {
                if (!skipLabels.Contains(id.Name))
                {
                    yield return id.Name + ":" + id.Value;
                }
            }
        }
    }

    /// <summary>
    /// Counts only the entries actually written. For example, entries a:1, b:2 and c:x with
    /// separator ", ", limit 2 and no skips give "a:1, b:2" if the sets yield them in that order.
    /// Which entries fit under the limit depends on set enumeration.
    /// </summary>
    public string ToText(string separator, int limit, params string[] skipLabels)
    {
        int count = 0;
        string result = string.Empty;

        if (_intIds != null && _intIds.Any())
        {
            foreach (var id in _intIds)
            {
                if (count >= limit)
                {
                    break;
                }

                if (!skipLabels.Contains(id.Name))
                {
                    // Puts the separator only between entries, never before the first one.
                    result += result == string.Empty ? "" : separator;
                    result += id.Name + ":" + id.Value;
                    count++;
                }
            }
        }

        if (_stringIds != null && _stringIds.Any())
        {
            foreach (var id in _stringIds)
            {
                if (count >= limit)
                {
                    break;
                }

                if (!skipLabels.Contains(id.Name))
                {
                    result += result == string.Empty ? "" : separator;
                    result += id.Name + ":" + id.Value;
                    count++;
                }
            }
        }

        return result;
    }
}
