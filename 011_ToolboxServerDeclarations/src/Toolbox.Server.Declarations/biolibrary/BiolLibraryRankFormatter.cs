/*
 * Formats a taxonomy record's complete name, with its common names optionally added in
 * parentheses; FormatRank passes the record's fields to FormatValueWithCommon.
 */
using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.Toolbox.Server.Declarations.BioLibrary
{
  /// <summary>
  /// Contains methods to format the <see cref="TaxonomyRecord"/>.
  /// </summary>
  public static class BiolLibraryRankFormatter
  {
    public static string FormatRank(TaxonomyRecord record, bool addCommonNames)
    {
      return FormatValueWithCommon(record.CompleteName, record.CommonNames, addCommonNames);
    }

    public static string FormatValueWithCommon(string value, IReadOnlyList<string> common, bool addCommonNames)
    {
      // A null or empty common list returns the value unchanged; for example "Homo sapiens" with
      // ["human","man"] gives "Homo sapiens (human,man)".
      return addCommonNames && common != null && common.Count > 0 ? $"{value} ({string.Join(",", common)})" : value;
    }
  }
}
