using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using Toolbox.General.ChemicalList;

namespace RENDALOR.Toolbox.CS.Declarations.Substance
{
    /// <summary>
    /// Transport form of a chemical list: its chemicals, sub-lists, tree nodes, help bits and statistics, as far as
    /// they were asked for.
    /// </summary>
    [DataContract]
    public class ChemicalListRef
    {
        public ChemicalListRef(string caption, int documentId, int parentId, int id, Guid? targetChemicalId, int? targetNodeId, ChemListType listType)
        {
            Caption = caption;
            DocumentId = documentId;
            ParentId = parentId;
            Id = id;
            TargetChemicalId = targetChemicalId;
            TargetNodeId = targetNodeId;
            ListType = listType;
        }

        [DataMember]
        public string Caption { get; private set; }

        [DataMember]
        public int DocumentId { get; private set; }

        /// <summary>
        /// Id of the parent list, -1 for none.
        /// </summary>
        [DataMember]
        public int ParentId { get; private set; }

        [DataMember]
        public int Id { get; private set; }

        [DataMember]
        public Guid? TargetChemicalId { get; private set; }

        [DataMember]
        public int? TargetNodeId { get; private set; }

        [DataMember]
        public ChemListType ListType { get; private set; }

        [DataMember]
        public bool IsOrphan { get; set; }

        [DataMember]
        public bool IsPersistOrphan { get; set; }

        [DataMember]
        public ChemicalListStatistics Statistics { get; set; }

        [DataMember]
        public List<ChemicalRef> ChemRefs { get; private set; } = new List<ChemicalRef>();

        [DataMember]
        public List<string> CustomChemHeaders { get; set; }

        [DataMember]
        public List<ChemicalListRef> SubLists { get; private set; } = new List<ChemicalListRef>();

        /// <summary>
        /// Ids of the tree nodes hidden in the list.
        /// </summary>
        [DataMember]
        public List<int> HiddenNodes { get; set; }

        [DataMember]
        public bool HasSubstanceIdNodes { get; set; }

        [DataMember]
        public bool HasParameterNodes { get; set; }

        [DataMember]
        public List<TreeNodeTransportAbstract> ResultProducers { get; private set; } = new List<TreeNodeTransportAbstract>();

        /// <summary>
        /// The metadata the nodes of <see cref="ResultProducers"/> refer to.
        /// </summary>
        [DataMember]
        public TreeNodeTransporter NodeTransporter { get; private set; } = new TreeNodeTransporter();

        [DataMember]
        public List<HelpBitRef> HelpBits { get; private set; } = new List<HelpBitRef>();

        public void AddSubList(ChemicalListRef subList)
        {
            SubLists.Add(subList);
        }
    }
}
