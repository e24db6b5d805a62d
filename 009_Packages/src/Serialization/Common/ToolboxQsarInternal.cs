/*
 * Records whether a serialized model is a Toolbox model, together with its type text and
 * identifier, under an Internal element. Default values such as false are not written, so they
 * read back as their defaults.
 */
using System;
using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.Qsars.Serialization.Common
{
  [DataContract(Name = "Internal", Namespace = "")]
  public class ToolboxQsarInternal
  {
    public const string RootNode = "Internal";

    [DataMember(Order = 0, EmitDefaultValue = false)]
    public bool IsToolboxQsar { get; set; }

    [DataMember(Name = "Type", Order = 1, EmitDefaultValue = false)]
    public string ToolboxType { get; set; }

    [DataMember(Order = 2, EmitDefaultValue = false)]
    public Guid Guid { get; set; }
  }
}
