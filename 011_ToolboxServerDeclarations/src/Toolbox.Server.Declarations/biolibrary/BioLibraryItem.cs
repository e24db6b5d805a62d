using System.Collections.Generic;
using System.Data.HashFunction;

namespace RENDALOR.Toolbox.Server.Declarations.BioLibrary
{
  /// <summary>
  /// Represents the bio library item.
  /// </summary>
  public class BioLibraryItem
  {
    /// <summary>
    /// The rank name of the "Species"
    /// </summary>
    public const string RankNameForSpecies = "Species";

    /// <summary>
    /// The <c>rank_id</c> for the species.
    /// </summary>
    public const int RankIdForSpecies = 220;

    /// <summary>
    /// Gets the tax hierarchy.
    /// </summary>
    /// <value>
    /// The tax hierarchy.
    /// </value>
    public readonly ITaxonomyHierarchy TaxonomicalHierarchy;

    /// <summary>
    /// Gets the name of the species.
    /// </summary>
    /// <value>
    /// The name of the specie.
    /// </value>
    public string SpeciesName => TaxonomicalHierarchy.ContainsKey(RankNameForSpecies) ? TaxonomicalHierarchy[RankNameForSpecies]?.CompleteName : null;

    /// <summary>
    /// Gets the common names of the species.
    /// </summary>
    /// <value>
    /// The common names.
    /// </value>
    public IReadOnlyList<string> CommonNames => TaxonomicalHierarchy.ContainsKey(RankNameForSpecies) ? TaxonomicalHierarchy[RankNameForSpecies]?.CommonNames : null;

    /// <summary>
    /// Gets the defined synonyms for the molecule.
    /// </summary>
    /// <value>
    /// The synonyms.
    /// </value>
    public IReadOnlyList<string> Synonyms => TaxonomicalHierarchy.ContainsKey(RankNameForSpecies) ? TaxonomicalHierarchy[RankNameForSpecies]?.Synonyms : null;

    /// <summary>
    /// Initializes a new instance of the <see cref="BioLibraryItem" /> class.
    /// </summary>
    /// <param name="taxonomyHierarchy">The tax hierarchy.</param>
    public BioLibraryItem(ITaxonomyHierarchy taxonomyHierarchy)
    {
      // The hierarchy is kept by reference, not copied, and SpeciesName, CommonNames and Synonyms
      // look it up on every access. They return null when there is no "Species" key or its record
      // is null. A null hierarchy is accepted here, but any of those three properties will then
      // throw.
      TaxonomicalHierarchy = taxonomyHierarchy;
    }
  }
}
