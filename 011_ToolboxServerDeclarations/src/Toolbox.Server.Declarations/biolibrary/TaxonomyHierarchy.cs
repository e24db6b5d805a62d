using System;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations.BioLibrary
{
  /// <summary>
  /// Represents a set of mapped taxonomy ranks.
  /// </summary>
  /// <seealso cref="Dictionary{TKey, TValue}" />
  /// <seealso cref="IReadOnlyDictionary{String, TaxonomyRecord}" />
  public class TaxonomyHierarchy : Dictionary<string, TaxonomyRecord>, IReadOnlyDictionary<string, TaxonomyRecord>, ITaxonomyHierarchy
  {
  }
}
