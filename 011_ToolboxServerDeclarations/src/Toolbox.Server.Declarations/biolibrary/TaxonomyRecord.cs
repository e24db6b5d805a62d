using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations.BioLibrary
{
  /// <summary>
  /// Represents a taxonomy record.
  /// </summary>
  public class TaxonomyRecord
  {

    /// <summary>
    /// The kingdom identifier.
    /// </summary>
    public readonly int KingdomId;
    /// <summary>
    /// The rank identifier.
    /// </summary>
    public readonly int RankId;
    /// <summary>
    /// The complete name.
    /// </summary>
    public readonly string CompleteName;
    /// <summary>
    /// The common names.
    /// </summary>
    public readonly IReadOnlyList<string> CommonNames;
    /// <summary>
    /// The synonyms.
    /// </summary>
    public readonly IReadOnlyList<string> Synonyms;

    /// <summary>
    /// Initializes a new instance of the <see cref="TaxonomyRecord" /> class.
    /// </summary>
    /// <param name="kingdomId">The kingdom identifier.</param>
    /// <param name="rankId">The rank identifier.</param>
    /// <param name="completeName">The complete name.</param>
    /// <param name="commonNames">The common names.</param>
    /// <param name="synonyms">The synonyms.</param>
    public TaxonomyRecord(int kingdomId, int rankId, string completeName, IEnumerable<string> commonNames, IEnumerable<string> synonyms)
    {
      KingdomId = kingdomId;
      RankId = rankId;
      CompleteName = completeName;
      // A null list stays null rather than becoming empty, which is why BioLibraryItem.CommonNames
      // and Synonyms can return null. A non-null sequence is enumerated once and copied, so later
      // changes to the caller's collection do not reach this record.
      if (commonNames != null)
        CommonNames = new List<string>(commonNames);
      if (synonyms != null)
        Synonyms = new List<string>(synonyms);
    }
  }
}
