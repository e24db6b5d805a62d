/*
 * Holds the applicability-domain section of a model description as strings, written in the given
 * Order under a Domain element. Because EmitDefaultValue is false, null strings are left out of
 * the output and read back as null.
 */
using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.Qsars.Serialization.Common
{
  [DataContract(Name = "Domain", Namespace = "")]
  public class ToolboxQsarDomain
  {
    public const string RootNode = "Domain";

    [DataMember(Name = "FileName", Order = 0, EmitDefaultValue = false)]
    public string FileName { get; set; }

    [DataMember(Order = 1, EmitDefaultValue = false)]
    public string ApplicabilityDomainDescription { get; set; }

    [DataMember(Order = 2, EmitDefaultValue = false)]
    public string ApplicabilityDomainAssessmentMethod { get; set; }

    [DataMember(Order = 3, EmitDefaultValue = false)]
    public string ApplicabilityDomainAssessmentSoftwareNameVersion { get; set; }

    [DataMember(Order = 4, EmitDefaultValue = false)]
    public string ApplicabilityLimits { get; set; }

    [DataMember(Name = "ExplicitDomainExplainer", Order = 5, EmitDefaultValue = false)]
    public string ExplicitDomainExplainer { get; set; }
  }
}
