using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// The data a database holds: how many data points, for which endpoints and under which paths.
    /// </summary>
    [DataContract]
    public class DataInfo
    {
        public DataInfo(int data, IEnumerable<string> endpoints, IEnumerable<string> pathsList)
        {
            Data = data;
            Endpoints = endpoints.ToList();
            PathsList = pathsList.ToList();
        }

        [DataMember]
        public int Data { get; private set; }

        [DataMember]
        public List<string> Endpoints { get; private set; }

        [DataMember]
        public List<string> PathsList { get; private set; }
    }
}
