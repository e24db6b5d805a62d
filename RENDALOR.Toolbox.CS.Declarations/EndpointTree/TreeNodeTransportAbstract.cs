/*
 * Base of every endpoint tree transport node. Its constructor copies the id, parent id, caption
 * and flags out of an ITreeNode and attaches the given statistic, so subclasses only add their own
 * data.
 */
using System.Runtime.Serialization;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Roots;

namespace RENDALOR.Toolbox.CS.Declarations.EndpointTree
{
    /// <summary>
    /// Transport form of a node of the endpoint tree: what the client needs to show it.
    /// </summary>
    [DataContract]
    public abstract class TreeNodeTransportAbstract
    {
        protected TreeNodeTransportAbstract(ITreeNode node, NodeStatistic statistic)
        {
            Id = node.Id;
            ParentId = node.ParentId;
            Caption = node.Caption;
            // Nodes that do not implement ITreeNodeWithFlags are sent with TreeNodeFlags.None. The
            // flags are copied once, so later changes on the node are not reflected.
            Flags = (node as ITreeNodeWithFlags)?.Flags ?? TreeNodeFlags.None;
            Statistic = statistic;
        }

        [DataMember]
        public int Id { get; private set; }

        [DataMember]
        public int ParentId { get; private set; }

        [DataMember]
        public string Caption { get; private set; }

        [DataMember]
        public TreeNodeFlags Flags { get; private set; }

        [DataMember]
        public NodeStatistic Statistic { get; private set; }
    }
}
