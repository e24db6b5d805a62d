/*
 * Serializes a designation under the Designation contract name. Both constructors pass straight
 * through to XmlDesignation, which copies the rigid path and description, and this class adds only
 * a root node name.
 */
using Toolbox.General.EndpointTree;
using Toolbox.General.Metadata;
using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.Qsars.Serialization.Common
{
  [DataContract(Name = "Designation", Namespace = "")]
  public class ToolboxQsarDesignation : XmlDesignation
  {
    public const string RootNode = "Designation";

    #region CONSTRUCTORS

    public ToolboxQsarDesignation()
    {
    }

    public ToolboxQsarDesignation(IRigidPath rigidPath, IDescription description):base(rigidPath, description)
    {
    }

    #endregion CONSTRUCTORS
  }
}
