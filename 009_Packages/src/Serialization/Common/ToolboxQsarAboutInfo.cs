/*
 * Reuses the inherited about-info members under an AboutInfo contract, adding only the root node
 * name.
 */
using Toolbox.General.Objects;
using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.Qsars.Serialization.Common
{
  [DataContract(Name = "AboutInfo", Namespace = "")]
  public class ToolboxQsarAboutInfo : XmlAboutInfo
  {
    public const string RootNode = "AboutInfo";
  }
}
