using System.Collections.Generic;

namespace Toolbox.General.MetaDataLibrary
{
  public class ToolboxMetadataDefinitionContainer 
  {
    public List<MetadataDefinition> MetadataDefinition { get; set; }
  }

  /// <summary>
  ///   Library of predefined values for specific metadata.
  /// </summary>
  public class ToolboxMetaDataLibrary 
  {
    /// <summary>
    /// Outer keys use the default ordinal, case-sensitive comparer, so labels must match exactly;
    /// value lookups inside are case-insensitive.
    /// </summary>
    private readonly Dictionary<string, Dictionary<string, string>> _library =
      new Dictionary<string, Dictionary<string, string>>();

    /// <summary>
    /// Creates new md library from the list of MD for the metadata to have
    /// </summary>
    /// <param name="metadata"></param>
    public ToolboxMetaDataLibrary(IEnumerable<MetadataDefinition> metadata)
    {
      foreach (var metadatum in metadata)
      {
        // Keys and values are the same strings, so a lookup returns the library's own casing, e.g.
        // "yes" unifies to "Yes".
        var library = new Dictionary<string, string>(global::System.StringComparer.InvariantCultureIgnoreCase);
        // A duplicate label, or the same value listed twice ignoring case, makes Add throw and
        // aborts construction.
        _library.Add(metadatum.Label, library);
        foreach (var s in metadatum.Values)
          library.Add(s, s);
      }
    }

    /// <summary>
    ///   Unifies the name/value pair. If the library is not defined for the name, then
    ///   the value is unchanged.
    /// </summary>
    /// <param name="key">Name of the md</param>
    /// <param name="value">Value to unify</param>
    /// <returns>Value from lib or original value if lib is not defined for the name</returns>
    public string UnifyValue(string key, string value)
    {
      Dictionary<string, string> library = null;
      // An unknown label or an unlisted value returns the input unchanged.
      if (_library.TryGetValue(key, out library))
      {
        string val;
        if (library.TryGetValue(value, out val))
          return val;
      }
      return value;
    }

    public IReadOnlyDictionary<string, string> GetLibrary(string key)
    {
      Dictionary<string, string> library = null;
      // Returns null when no library exists for the key.
      if (_library.TryGetValue(key, out library))
        return library;
      return library;
    }

    public bool HasLibrary(string key)
    {
      return _library.ContainsKey(key);
    }

  }
}
