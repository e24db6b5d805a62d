/*
 * Describes the changes an action made, in a serializable form sent to the client. A
 * TransportActionChanges holds one TransportBucketChanges per list or document, and each bucket
 * holds a sequence of AbstractTransportChange subclasses, one subclass per kind of change. The
 * subclasses cover toolbox objects, the target endpoint, added, updated, deleted and renamed
 * lists, deleted unit families, and added, deleted or updated tree nodes. Every property has a
 * private setter and is filled by its constructor, so a change is fixed once built. Added tree
 * nodes refer to their metadata through the TreeNodeTransporter sent in the same change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Roots;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// Transport form of one change made by an action, sent to the client.
    /// </summary>
    [DataContract]
    public abstract class AbstractTransportChange
    {
    }

    /// <summary>
    /// The changes of an action, list by list.
    /// </summary>
    [DataContract]
    public class TransportActionChanges
    {
        /// <summary>
        /// The list is stored by reference, not copied, so buckets added to it after construction
        /// are sent too.
        /// </summary>
        public TransportActionChanges(List<TransportBucketChanges> changes)
        {
            Changes = changes;
        }

        [DataMember]
        public List<TransportBucketChanges> Changes { get; private set; }
    }

    /// <summary>
    /// The changes of one list (or document) made by an action.
    /// </summary>
    [DataContract]
    public class TransportBucketChanges
    {
        /// <summary>
        /// documentId and listId tell the client which list the changes apply to. The changes list
        /// is kept by reference, like in TransportActionChanges.
        /// </summary>
        public TransportBucketChanges(string caption, int documentId, int listId, List<AbstractTransportChange> changes)
        {
            Caption = caption;
            DocumentId = documentId;
            ListId = listId;
            Changes = changes;
        }

        [DataMember]
        public string Caption { get; private set; }

        [DataMember]
        public int DocumentId { get; private set; }

        [DataMember]
        public int ListId { get; private set; }

        [DataMember]
        public List<AbstractTransportChange> Changes { get; private set; }
    }

    [DataContract]
    public class ObjectTransportChange : AbstractTransportChange
    {
        /// <summary>
        /// changeType tells whether the object described by objectInfo was added, updated or
        /// deleted.
        /// </summary>
        public ObjectTransportChange(ObjectChangeType changeType, ToolboxObjectInfo objectInfo)
        {
            ChangeType = changeType;
            ObjectInfo = objectInfo;
        }

        [DataMember]
        public ObjectChangeType ChangeType { get; private set; }

        [DataMember]
        public ToolboxObjectInfo ObjectInfo { get; private set; }
    }

    [DataContract]
    public class SetTargetEndpointTransportChange : AbstractTransportChange
    {
        /// <param name="nodeId">Id of the target endpoint node, -1 for none.</param>
        /// <param name="reference">The reference text of the node.</param>
        public SetTargetEndpointTransportChange(int nodeId, string reference)
        {
            NodeId = nodeId;
            Reference = reference;
        }

        [DataMember]
        public int NodeId { get; private set; }

        [DataMember]
        public string Reference { get; private set; }
    }

    [DataContract]
    public class ListAddTransportChange : AbstractTransportChange
    {
        public ListAddTransportChange(ChemicalListRef list)
        {
            List = list;
        }

        [DataMember]
        public ChemicalListRef List { get; private set; }
    }

    [DataContract]
    public class ListUpdateTransportChange : AbstractTransportChange
    {
        /// <summary>
        /// updated is a combination of ListChangeEnum flags naming the parts of List that changed.
        /// For example, Chemicals | Caption = 1 | 256 = 257 marks the chemicals and the caption.
        /// ChangeAll = 511 &amp; ~64 = 447 marks every part except the help bits.
        /// </summary>
        public ListUpdateTransportChange(ChemicalListRef list, ListChangeEnum updated)
        {
            List = list;
            Updated = updated;
        }

        [DataMember]
        public ChemicalListRef List { get; private set; }

        [DataMember]
        public ListChangeEnum Updated { get; private set; }
    }

    [DataContract]
    public class ListDeleteTransportChange : AbstractTransportChange
    {
        /// <summary>
        /// Carries only the id and caption of the deleted list rather than a ChemicalListRef.
        /// </summary>
        public ListDeleteTransportChange(int listId, string caption)
        {
            ListId = listId;
            Caption = caption;
        }

        [DataMember]
        public int ListId { get; private set; }

        [DataMember]
        public string Caption { get; private set; }
    }

    [DataContract]
    public class ListRenameTransportChange : AbstractTransportChange
    {
        /// <summary>
        /// The parameter order is name first and id second, the reverse of
        /// ListDeleteTransportChange, so callers must not swap them.
        /// </summary>
        public ListRenameTransportChange(string newName, int listId)
        {
            NewName = newName;
            ListId = listId;
        }

        [DataMember]
        public string NewName { get; private set; }

        [DataMember]
        public int ListId { get; private set; }
    }

    /// <summary>
    /// Custom unit families (scales) were deleted; the client gets the serialized groups left and the custom families.
    /// </summary>
    [DataContract]
    public class ScaleDeleteTransportChange : AbstractTransportChange
    {
        public ScaleDeleteTransportChange(IEnumerable<string> newGroupsSerialized, IEnumerable<ICustomFamily> customFamilies)
        {
            // A null sequence stays null instead of becoming an empty list, so the client may
            // receive null for either property. A non-null sequence is copied into a list at
            // construction.
            NewGroupsSerialized = newGroupsSerialized?.ToList();
            CustomFamilies = customFamilies?.ToList();
        }

        [DataMember]
        public List<string> NewGroupsSerialized { get; private set; }

        [DataMember]
        public List<ICustomFamily> CustomFamilies { get; private set; }
    }

    [DataContract]
    public class TreeNodesAddTransportChange : AbstractTransportChange
    {
        public TreeNodesAddTransportChange(IEnumerable<TreeNodeTransportAbstract> newNodes, TreeNodeTransporter nodeTransporter)
        {
            // newNodes must not be null, since ToList throws on null. The nodes refer to metadata
            // by the ids handed out by nodeTransporter, so both must come from the same transport.
            NewNodes = newNodes.ToList();
            NodeTransporter = nodeTransporter;
        }

        [DataMember]
        public List<TreeNodeTransportAbstract> NewNodes { get; private set; }

        [DataMember]
        public TreeNodeTransporter NodeTransporter { get; private set; }
    }

    [DataContract]
    public class TreeNodesDeleteTransportChange : AbstractTransportChange
    {
        public TreeNodesDeleteTransportChange(IEnumerable<ITreeNode> deletedNodes, string captions)
        {
            // Only the Id of each deleted node is kept, read once at construction. captions is a
            // single string for all the deleted nodes, not one string per node, so it need not
            // match DeletedNodeIds in count.
            DeletedNodeIds = deletedNodes.Select(n => n.Id).ToList();
            Captions = captions;
        }

        [DataMember]
        public List<int> DeletedNodeIds { get; private set; }

        [DataMember]
        public string Captions { get; private set; }
    }

    /// <summary>
    /// New statistics and flags of a tree node.
    /// </summary>
    [DataContract]
    public class NodeUpdate
    {
        /// <summary>
        /// id is the Id of the tree node; statistic and flags are the new values sent for that
        /// node.
        /// </summary>
        public NodeUpdate(int id, NodeStatistic statistic, TreeNodeFlags flags)
        {
            Id = id;
            Statistic = statistic;
            Flags = flags;
        }

        [DataMember]
        public int Id { get; private set; }

        [DataMember]
        public NodeStatistic Statistic { get; private set; }

        [DataMember]
        public TreeNodeFlags Flags { get; private set; }
    }

    [DataContract]
    public class TreeNodesUpdateTransportChange : AbstractTransportChange
    {
        /// <summary>
        /// The list is stored as given, one NodeUpdate per changed node.
        /// </summary>
        public TreeNodesUpdateTransportChange(List<NodeUpdate> updatedNodes)
        {
            UpdatedNodes = updatedNodes;
        }

        [DataMember]
        public List<NodeUpdate> UpdatedNodes { get; private set; }
    }
}
