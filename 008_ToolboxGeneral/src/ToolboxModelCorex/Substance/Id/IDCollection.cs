/*
 * Keeps a substance's identifiers in two name-keyed maps, one for integer ids and one for string
 * ids, and creates each map only when its first entry is added. Adding under an existing name
 * replaces the old record, so copying or merging another collection lets the incoming values win.
 * The CAS number is simply the integer id stored under a fixed name. The text helpers list integer
 * ids before string ids, each as Name:Value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Tools.IDNumbers;

namespace Toolbox.General.Substance.Id;

[Serializable]
public class IDCollection : IIdCollection
{
    /// <summary>
    /// Stays null until the first add, and every reader treats null as empty.
    /// </summary>
    private Dictionary<string, IntegerId>? _intIds;
    private Dictionary<string, StringId>? _stringIds;

    public IDCollection()
    {
    }

    /// <summary>
    /// Empties the maps but keeps them allocated, and a map that was never used stays null.
    /// </summary>
    public void Clear()
    {
        _intIds?.Clear();
        _stringIds?.Clear();
    }

    public IDCollection(IIdCollection other) : this()
    {
        // A null source yields an empty collection instead of throwing.
        if (other == null) return;

        foreach (var intId in other.IntegerIds)
            AddIntId(intId.Name, intId.Value);

        foreach (var stringId in other.StringIds)
            AddStringId(stringId.Name, stringId.Value);
    }

    public bool IsEmpty => (_intIds == null || _intIds.Count == 0) && (_stringIds == null || _stringIds.Count == 0);

    /// <summary>
    /// Returns CasNumber.NoCas when no integer id is stored under the CAS name, and otherwise casts
    /// the stored int.
    /// </summary>
    public CasNumber Cas =>
        _intIds != null && _intIds.TryGetValue(ToolboxConsts.ChemIdCas, out var intId)
            ? (CasNumber)intId.Value
            : CasNumber.NoCas;

    #region IIdCollection

    public IEnumerable<IntegerId> IntegerIds
    {
        get
        {
            if (_intIds != null)
                foreach (var intId in _intIds.Values)
                    yield return intId;
        }
    }

    public IEnumerable<StringId> StringIds
    {
        get
        {
            if (_stringIds != null)
                foreach (var strId in _stringIds.Values)
                    yield return strId;
        }
    }

    #endregion

    public void SetCas(int? Cas)
    {
        AddIntId(ToolboxConsts.ChemIdCas, Cas);
    }

    public void AddIntId(string idName, int? idValue)
    {
        // A null value is dropped silently, so it neither adds an entry nor removes an existing
        // one under that name.
        if (!idValue.HasValue) return;
        if (_intIds == null) _intIds = new Dictionary<string, IntegerId>();
        _intIds[idName] = new IntegerId(idName, idValue.GetValueOrDefault());
    }

    public void AddStringId(string idName, string idValue)
    {
        // Unlike integer ids, a null string value is stored as-is.
        if (_stringIds == null) _stringIds = new Dictionary<string, StringId>();
        _stringIds[idName] = new StringId(idName, idValue);
    }

    public void Add(IIdCollection collection)
    {
        foreach (var idValue in collection.IntegerIds)
            AddIntId(idValue.Name, idValue.Value);

        foreach (var idValue in collection.StringIds)
            AddStringId(idValue.Name, idValue.Value);
    }

    public IEnumerable<string> ToTextList(params string[] skipLabels)
    {
        if (_intIds is { Count: > 0 })
            foreach (var id in _intIds)
            {
                if (skipLabels.Contains(id.Key)) continue;
                yield return id.Key + ":" + id.Value.Value;
            }

        if (_stringIds is { Count: > 0 })
            foreach (var id in _stringIds)
            {
                if (skipLabels.Contains(id.Key)) continue;
                yield return id.Key + ":" + id.Value.Value;
            }
    }

    /// <summary>
    /// The limit counts only emitted entries, skipped labels do not use it up, and a limit of 0 or
    /// less returns an empty string. For example, with integer id CAS, string ids A and B, limit 2
    /// and "CAS" skipped, the result holds both string ids joined by the separator.
    /// </summary>
    public string ToText(string separator, int limit, params string[] skipLabels)
    {
        var i = 0;
        var result = string.Empty;

        if (_intIds is { Count: > 0 })
            foreach (var id in _intIds)
            {
                if (i >= limit) break;
                if (skipLabels.Contains(id.Key)) continue;
                result += result == string.Empty ? "" : separator;
                result += id.Key + ":" + id.Value.Value;
                i++;
            }

        if (_stringIds is { Count: > 0 })
            foreach (var id in _stringIds)
            {
                if (i >= limit) break;
                if (skipLabels.Contains(id.Key)) continue;
                result += result == string.Empty ? "" : separator;
                result += id.Key + ":" + id.Value.Value;
                i++;
            }

        return result;
    }
}
