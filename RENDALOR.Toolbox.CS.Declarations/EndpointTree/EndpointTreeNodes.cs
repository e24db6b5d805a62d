using System.Runtime.Serialization;
using Toolbox.General.EndpointTree;

namespace RENDALOR.Toolbox.CS.Declarations.EndpointTree
{
    /// <summary>
    /// A node of the fixed (rigid) part of an endpoint path.
    /// </summary>
    [DataContract]
    public class EndpointTreeNodeRigidPath : TreeNodeTransportAbstract
    {
        public EndpointTreeNodeRigidPath(ITreeNode node, DatabaseNodeStatistic statistic, string pathCaption) : base(node, statistic)
        {
            PathCaption = pathCaption;
        }

        [DataMember]
        public string PathCaption { get; private set; }
    }

    /// <summary>
    /// A node of numeric metadata; <see cref="MetaDataId"/> is its id in the <c>TreeNodeTransporter</c>.
    /// </summary>
    [DataContract]
    public class EndpointTreeNodeNumMetaData : TreeNodeTransportAbstract
    {
        public EndpointTreeNodeNumMetaData(ITreeNode node, DatabaseNodeStatistic statistic, int metaDataId) : base(node, statistic)
        {
            MetaDataId = metaDataId;
        }

        [DataMember]
        public int MetaDataId { get; private set; }
    }

    /// <summary>
    /// A node of string metadata; <see cref="MetaDataId"/> is its id in the <c>TreeNodeTransporter</c>.
    /// </summary>
    [DataContract]
    public class EndpointTreeNodeStringMetaData : TreeNodeTransportAbstract
    {
        public EndpointTreeNodeStringMetaData(ITreeNode node, DatabaseNodeStatistic statistic, int metaDataId) : base(node, statistic)
        {
            MetaDataId = metaDataId;
        }

        [DataMember]
        public int MetaDataId { get; private set; }
    }
}
