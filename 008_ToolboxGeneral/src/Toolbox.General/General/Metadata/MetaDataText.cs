/*
 * Models text metadata in four forms: a single name/value pair whose name and value pass through
 * unify helpers when built, a multi-value form that joins its sorted distinct values with " <OR>
 * ", an artificial form and a form carrying a transformation description. Equality and hashing
 * ignore case on both name and value. CompareTo orders by type order, then name, then value, all
 * ordinally. GetNewTextMetaData copies an instance into the matching subclass, and UnifyInstance
 * keeps one shared instance per name and value in a process-wide concurrent dictionary.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Toolbox.General.Helper;
using Toolbox.General.MetaDataLibrary;

namespace Toolbox.General.Metadata
{

#region Text singlevalue 

  /// <summary>
  /// Represents a single metadata text field;
  /// 
  /// applies the unify functions on the name, value pair
  /// </summary>
  [Serializable]
  public class MetaDText : IStringMetaData
  {
    private readonly string _name;

    private string _value;

    public virtual bool IsArtificial => false;

    public MetaDText(string name, string value)
    {
      _name = MetaDataUnifyHelper.UnifyCaption(name);
      // Unifies against Name, the already unified caption, not the raw argument, so _name must be
      // assigned first.
      _value = MetaDataUnifyHelper.UnifyValue(Name, value);
    }


    /// <summary>
    /// The library maps the value to its stored spelling under the raw name before the base
    /// constructor's own unify step runs, and a value missing from the library passes through
    /// unchanged.
    /// </summary>
    public MetaDText(string name, string value, ToolboxMetaDataLibrary library) : this(name, library.UnifyValue(name, value))
    {
    }

    public virtual bool Equals(IStringMetaData other)
    {
      // Name and value both compare ignoring case, so "Color=Red" equals "color=RED". GetHashCode
      // hashes with the same comparer so equal pairs get equal codes.
      return other != null && Name.Equals(other.Name, StringComparison.InvariantCultureIgnoreCase) &&
             Value.Equals(other.Value, StringComparison.InvariantCultureIgnoreCase);
    }

    public string Name => _name;

    public string Value
    {
      get => _value;
      protected set => _value = value;
    }

    #region Implementation of IInclusiveMetaData

    public virtual bool Cover(IStringMetaData other)
    {
      return Equals(other);
    }

    #endregion

    #region Equality members


    public bool Equals(IMetaData other)
    {
      // Only MetaDText instances and their subclasses can be equal, so other IMetaData kinds yield
      // false.
      var otherText = other as MetaDText;
      return otherText != null && Equals((IStringMetaData)otherText);
    }

    public override bool Equals(object obj)
    {
      var otherText = obj as MetaDText;
      return otherText != null && Equals((IStringMetaData)otherText);
    }

    #endregion

    #region IComparable<IMetaData> Members

    public int CompareTo(IMetaData other)
    {
      // Type order comes first, so metadata of different kinds group by kind. Names and values
      // then compare ordinally, which is case-sensitive, unlike Equals.
      var comp = TypeOrder.CompareTo(other.TypeOrder);
      if (comp != 0)
        return comp;
      comp = string.Compare(Name, other.Name, StringComparison.Ordinal);
      if (comp != 0)
        return comp;
      var strMetaData = other as IStringMetaData;
      // Non-text metadata with the same type order and name compares as equal, returning 0.
      if (strMetaData == null)
        return comp;
      comp = string.Compare(Value, strMetaData.Value, StringComparison.Ordinal);
      return comp;
    }

    #endregion

    #region IValueOrderer<IMetaData> Members

    public int TypeOrder => MetaDataSortOrder.StrinMetaDataOrder;

    #endregion

    /// <summary>
    /// Creates a new text metadata object of the same kind as the given one.
    /// </summary>
    public static MetaDText GetNewTextMetaData(IStringMetaData stringMd)
    {
      var multiValueMetaData = stringMd as IMultiValueStringMetaData;
      if (multiValueMetaData != null)
        return new MultiValueStringMetaData(multiValueMetaData);
      var transformed = stringMd as TransformedMetaDText;
      return transformed != null
        ? new TransformedMetaDText(stringMd.Name, stringMd.Value, transformed.TransformationDescription)
        : new MetaDText(stringMd.Name, stringMd.Value);
    }

    /// <summary>
    /// Name=Value textrepresentation of the metadata.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return Name + "=" + Value;
    }

    public override int GetHashCode()
    {
      var code = (StringComparer.InvariantCultureIgnoreCase.GetHashCode(Name)*31) + StringComparer.InvariantCultureIgnoreCase.GetHashCode(Value);
      return code;
    }

    private static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, IStringMetaData>> UnifyDictionary
      = new ConcurrentDictionary<string, ConcurrentDictionary<string, IStringMetaData>>();



    public static IStringMetaData UnifyInstance(IStringMetaData strMd)
    {
      // GetOrAdd at both levels keeps the first instance registered for a name and value, so later
      // callers get that instance back, not their own argument. The keys use the default ordinal
      // string comparison, so they are case-sensitive here.
      var d = UnifyDictionary.GetOrAdd(strMd.Name, (s) => new ConcurrentDictionary<string, IStringMetaData>());
      var added = d.GetOrAdd(strMd.Value, strMd);
      return added;
    }

  }

  [Serializable]
  public class ArtificialMetaDText : MetaDText
  {
    /// <summary>
    /// Differs from MetaDText only in reporting IsArtificial as true.
    /// </summary>
    public override bool IsArtificial => true;

    public ArtificialMetaDText(string name, string value) : base(name, value) {}

    public ArtificialMetaDText(string name, string value, ToolboxMetaDataLibrary library) : base(name, value, library)
    {
    }
  }

  #endregion

  #region Text Multivalue
  /// <summary>
  /// Class representing multivalue text metadata.
  /// </summary>
  [Serializable]
  public class MultiValueStringMetaData : MetaDText, IMultiValueStringMetaData
  {

    private readonly List<string> _values;

    /// <summary>
    /// The base is built with an empty value, and Value is replaced by the joined text below.
    /// </summary>
    public MultiValueStringMetaData(string name, IEnumerable<string> values) : base(name, "")
    {
      // Each value is unified against the name, and then case-insensitive duplicates are dropped,
      // keeping the first spelling seen.
      _values =
        new List<string>(
          values.Select((x) => MetaDataUnifyHelper.UnifyValue(Name, x)).Distinct(StringComparer.InvariantCultureIgnoreCase));
      // For example, inputs "b", "A", "a" reduce to "b", "A", sort to "A", "b" and give Value "A
      // <OR> b". An empty input leaves Value empty.
      _values.Sort();
      var value = "";
      if (_values.Count > 0)
        value = _values[0];
      for (var i = 1; i < _values.Count; i++)
        value += " <OR> " + _values[i];
      Value = value;
    }


    public MultiValueStringMetaData(IMultiValueStringMetaData stringMd) : this(stringMd.Name, stringMd.Values)
    {
    }

    public IReadOnlyList<string> Values => _values;

    public override bool Equals(IStringMetaData other)
    {
      if (other == null)
        return false;
      var other1 = other as IMultiValueStringMetaData;
      if (other1 == null)
        return base.Equals(other);
      // Multi-value equality needs the same name, the same count and every other value present
      // here ignoring case, in any order.
      if (!Name.Equals(other.Name, StringComparison.InvariantCultureIgnoreCase))
        return false;
      if (other1.Values.Count != _values.Count)
        return false;
      var all =
        other1.Values.All(
          (otherV) => _values.Contains(otherV, StringComparer.InvariantCultureIgnoreCase));
      return all;
    }

    public override bool Cover(IStringMetaData other)
    {
      if (other == null)
        return false;
      if (!Name.Equals(other.Name, StringComparison.InvariantCultureIgnoreCase))
        return false;

      // A multi-value other is covered when all its values appear here, so {A} is covered by {A,
      // B} but not the reverse. A single-value other is covered when its Value is among these
      // values.
      if (other is IMultiValueStringMetaData)
      {
        var other1 = (IMultiValueStringMetaData)other;
        if (other1.Values.Count > _values.Count)
          return false;
        var all =
          other1.Values.All(
            (otherV) => _values.Contains(otherV, StringComparer.InvariantCultureIgnoreCase));
        return all;
      }
      return _values.Contains(other.Value, StringComparer.InvariantCultureIgnoreCase);
    }
  }


  #endregion

  [Serializable]
  public class TransformedMetaDText : MetaDText
  {
    /// <summary>
    /// GetNewTextMetaData carries this over when copying, but Equals and GetHashCode ignore it.
    /// </summary>
    public readonly string TransformationDescription;
    public TransformedMetaDText(string name, string value, string transformationDescription) : base(name, value)
    {
      TransformationDescription = transformationDescription;
    }
  }

}
