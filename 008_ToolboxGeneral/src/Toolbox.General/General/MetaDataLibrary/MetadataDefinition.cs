namespace Toolbox.General.MetaDataLibrary
{
  using global::System.Collections.Generic;
    
  /// <summary>
  ///   Wrapper class for serialization of the file
  /// </summary>
  public class MetadataDefinition 
  {
    /// <summary>
    ///   Caption of the metadata. If this is used somewhere for unication, then use exactly same caption for the unification
    /// </summary>
    public string Label { get; set; }

    /// <summary>
    ///   Metadata predefined values
    /// </summary>
    public List<string> Values { get; set; }
  }
}
