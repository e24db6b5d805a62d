using System.Runtime.Serialization;
using Toolbox.General.EndpointTree;

namespace RENDALOR.Toolbox.CS.Declarations.EndpointTree
{
    /// <summary>
    /// The root of the substance identity nodes.
    /// </summary>
    [DataContract]
    public class TreeNodeRootSubstanceIdTransport : TreeNodeTransportAbstract
    {
        public TreeNodeRootSubstanceIdTransport(ITreeNode node, NodeStatistic statistic) : base(node, statistic)
        {
        }
    }

    /// <summary>
    /// The CAS number node.
    /// </summary>
    [DataContract]
    public class TreeNodeCasTransport : TreeNodeTransportAbstract
    {
        public TreeNodeCasTransport(ITreeNode node, NodeStatistic statistic) : base(node, statistic)
        {
        }
    }

    /// <summary>
    /// The chemical names node.
    /// </summary>
    [DataContract]
    public class TreeNodeChemNameTransport : TreeNodeTransportAbstract
    {
        public TreeNodeChemNameTransport(ITreeNode node, NodeStatistic statistic) : base(node, statistic)
        {
        }
    }

    /// <summary>
    /// The molecular formula node.
    /// </summary>
    [DataContract]
    public class TreeNodeMolFormulaTransport : TreeNodeTransportAbstract
    {
        public TreeNodeMolFormulaTransport(ITreeNode node, NodeStatistic statistic) : base(node, statistic)
        {
        }
    }

    /// <summary>
    /// The node of the additional ids.
    /// </summary>
    [DataContract]
    public class TreeNodeOtherSubstanceIdsTransport : TreeNodeTransportAbstract
    {
        public TreeNodeOtherSubstanceIdsTransport(ITreeNode node, NodeStatistic statistic) : base(node, statistic)
        {
        }
    }

    /// <summary>
    /// The composition node.
    /// </summary>
    [DataContract]
    public class TreeNodeCompositionTransport : TreeNodeTransportAbstract
    {
        public TreeNodeCompositionTransport(ITreeNode node, NodeStatistic statistic) : base(node, statistic)
        {
        }
    }

    /// <summary>
    /// The node of the CAS-SMILES relation quality.
    /// </summary>
    [DataContract]
    public class TreeNodeCasSmilesRelationTransport : TreeNodeTransportAbstract
    {
        public TreeNodeCasSmilesRelationTransport(ITreeNode node, NodeStatistic statistic) : base(node, statistic)
        {
        }
    }

    /// <summary>
    /// The SMILES node.
    /// </summary>
    [DataContract]
    public class TreeNodeSmilesTransport : TreeNodeTransportAbstract
    {
        public TreeNodeSmilesTransport(ITreeNode node, NodeStatistic statistic) : base(node, statistic)
        {
        }
    }

    /// <summary>
    /// The predefined substance type node.
    /// </summary>
    [DataContract]
    public class TreeNodePredefinedSubstanceTypeTransport : TreeNodeTransportAbstract
    {
        public TreeNodePredefinedSubstanceTypeTransport(ITreeNode node, NodeStatistic statistic) : base(node, statistic)
        {
        }
    }

    /// <summary>
    /// The root of the parameter nodes.
    /// </summary>
    [DataContract]
    public class TreeNodeParametersRootTransport : TreeNodeTransportAbstract
    {
        public TreeNodeParametersRootTransport(ITreeNode node, NodeStatistic statistic) : base(node, statistic)
        {
        }
    }

    /// <summary>
    /// The root of the 2D parameters.
    /// </summary>
    [DataContract]
    public class TreeNodeParameters2DTransport : TreeNodeTransportAbstract
    {
        public TreeNodeParameters2DTransport(ITreeNode node, NodeStatistic statistic) : base(node, statistic)
        {
        }
    }

    /// <summary>
    /// The root of the 3D parameters.
    /// </summary>
    [DataContract]
    public class TreeNodeParameters3DTransport : TreeNodeTransportAbstract
    {
        public TreeNodeParameters3DTransport(ITreeNode node, NodeStatistic statistic) : base(node, statistic)
        {
        }
    }

    /// <summary>
    /// A node of no particular kind (e.g. a QSAR model).
    /// </summary>
    [DataContract]
    public class TreeNodeUndefinedTransport : TreeNodeTransportAbstract
    {
        public TreeNodeUndefinedTransport(ITreeNode node, NodeStatistic statistic) : base(node, statistic)
        {
        }
    }

    /// <summary>
    /// The root of the profiling nodes.
    /// </summary>
    [DataContract]
    public class TreeNodeProfilingRootTransport : TreeNodeTransportAbstract
    {
        public TreeNodeProfilingRootTransport(ITreeNode node, NodeStatistic statistic) : base(node, statistic)
        {
        }
    }
}
