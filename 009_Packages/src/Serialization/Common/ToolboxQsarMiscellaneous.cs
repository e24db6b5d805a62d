/*
 * Holds the remaining descriptive sections of a model report, mostly free text, under a
 * Miscellaneous element. Members follow the order given by Order, which starts at 1 here, and null
 * strings are omitted from the output.
 */
using System;
using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.Qsars.Serialization.Common
{
  [DataContract(Name = "Miscellaneous", Namespace = "")]
  public class ToolboxQsarMiscellaneous
  {
    public const string RootNode = "Miscellaneous";

    [DataMember(Order = 1, EmitDefaultValue = false)]
    public string MechanisticBasis { get; set; }

    [DataMember(Order = 2, EmitDefaultValue = false)]
    public string PrioriPosteriori { get; set; }

    [DataMember(Order = 3, EmitDefaultValue = false)]
    public string OtherInterpretationInfo { get; set; }

    [DataMember(Order = 4, EmitDefaultValue = false)]
    public string SupportingInfo { get; set; }

    [DataMember(Order = 5, EmitDefaultValue = false)]
    public string Comments { get; set; }

    [DataMember(Order = 6, EmitDefaultValue = false)]
    public string References { get; set; }

    [DataMember(Order = 7, EmitDefaultValue = false)]
    public string Bibliography { get; set; }

    /// <summary>
    /// Unlike the update date below, the drafting date is a DateTime. With EmitDefaultValue false,
    /// an unset value (DateTime.MinValue) is not written and reads back as that same value.
    /// </summary>
    [DataMember(Order = 8, EmitDefaultValue = false)]
    public DateTime QmrfDateOfDrafting { get; set; }

    [DataMember(Order = 9, EmitDefaultValue = false)]
    public string QmrfUpdates { get; set; }

    /// <summary>
    /// The update date is plain text, so it can hold any wording and is never parsed.
    /// </summary>
    [DataMember(Order = 10, EmitDefaultValue = false)]
    public string DateOfQmrfUpdates { get; set; }

    [DataMember(Order = 11, EmitDefaultValue = false)]
    public string ModelDevelopersNamesContacts { get; set; }

    [DataMember(Order = 12, EmitDefaultValue = false)]
    public string QmrfAuthorsNamesContacts { get; set; }

    [DataMember(Order = 13, EmitDefaultValue = false)]
    public string UrlLinkToQmrfFile { get; set; }

    [DataMember(Order = 14, EmitDefaultValue = false)]
    public string ModelInformationAvailability { get; set; }

    [DataMember(Order = 15, EmitDefaultValue = false)]
    public string UrlLinkInfo { get; set; }
  }
}
