using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations.BioLibrary
{
  /// <summary>
  /// The taxonomy records of an organism, by rank name.
  /// </summary>
  public interface ITaxonomyHierarchy : IReadOnlyDictionary<string, TaxonomyRecord>
  {
  }
}
