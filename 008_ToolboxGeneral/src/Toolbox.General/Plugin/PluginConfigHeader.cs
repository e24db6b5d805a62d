/*
 * Serializable header naming a module and its GUID, with a fixed contract namespace so the
 * serialized XML keeps that namespace.
 */
using System;
using System.Runtime.Serialization;

namespace Toolbox.General.Plugin
{
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/RENDALOR.Toolbox.General.Metadata")]
    public class PluginConfigHeader
    {
        [DataMember]
        public string ModuleName { get; set; }

        [DataMember]
        public Guid ModuleGuid { get; set; }
    }
}
