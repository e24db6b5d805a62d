using System;
using System.Runtime.Serialization;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Transport form of the id of a toolbox object: caption, guid and version.
    /// </summary>
    [DataContract]
    public class ToolboxObjectId : IToolboxObjectId
    {
        [DataMember]
        private string _caption;

        [DataMember]
        private Guid _guid;

        [DataMember]
        private Version _version;

        public ToolboxObjectId(string caption, Guid guid, Version version)
        {
            _caption = caption;
            _guid = guid;
            _version = version;
        }

        /// <summary>
        /// Copies the id part of any toolbox object.
        /// </summary>
        public ToolboxObjectId(IToolboxObjectId id) : this(id.Caption, id.Guid, id.Version)
        {
        }

        public string Caption => _caption;

        public Guid Guid => _guid;

        public Version Version => _version;

        public override string ToString()
        {
            return _caption;
        }
    }
}
