using System.Collections.Generic;
using System.Runtime.Serialization;
using Toolbox.General;
using Toolbox.General.Chemical;

namespace RENDALOR.Toolbox.CS.Declarations.Session
{
    /// <summary>
    /// Options of a new document.
    /// </summary>
    [DataContract]
    public class DocCreationOptions
    {
        [DataMember]
        public string DocCaption { get; set; }

        [DataMember]
        public StereoMode StereoMode { get; set; }
    }

    /// <summary>
    /// The options a client works with: the hierarchy of the dynamic endpoint tree and the formatting of values.
    /// </summary>
    [DataContract]
    public class ClientOptions
    {
        /// <summary>
        /// The levels of the flexible part of the endpoint tree, by rigid path (see <see cref="SetTreeHierarchyOptions"/>).
        /// </summary>
        [DataMember]
        public Dictionary<string, List<List<string>>> DynamicHierarchyOptions { get; set; }

        [DataMember]
        public IToolboxFormatOptions FormatOptions { get; set; }
    }

    /// <summary>
    /// The user a session works for.
    /// </summary>
    public interface IToolboxUser
    {
    }

    /// <summary>
    /// The state of the work of one toolbox object in a task.
    /// </summary>
    [DataContract]
    public class ToolboxTaskStatus
    {
    }
}
