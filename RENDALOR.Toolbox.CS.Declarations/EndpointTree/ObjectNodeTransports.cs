/*
 * Serializable transport nodes for calculator, profiler and metaboliser entries of the endpoint
 * tree. Each constructor hands the tree node and its statistic to TreeNodeTransportAbstract, which
 * copies the id, parent id, caption and flags. It then stores the object info specific to that
 * node kind. That info is a DataMember with a private setter, so after construction only the
 * serializer writes it.
 */
using System.Runtime.Serialization;
using Toolbox.General.EndpointTree;
using Toolbox.General.Objects;
using Toolbox.General.Objects.Profiling;

namespace RENDALOR.Toolbox.CS.Declarations.EndpointTree
{
    /// <summary>
    /// A 2D calculator node.
    /// </summary>
    [DataContract]
    public class TreeNodeParameterConcrete2DTransport : TreeNodeTransportAbstract
    {
        /// <summary>
        /// The 2D and 3D calculator nodes carry the same kind of calculator info. Only the class
        /// tells the client which dimension the node belongs to.
        /// </summary>
        public TreeNodeParameterConcrete2DTransport(ITreeNode node, NodeStatistic statistic, IToolboxCalculatorInfo calculator)
            : base(node, statistic)
        {
            Calculator = calculator;
        }

        [DataMember]
        public IToolboxCalculatorInfo Calculator { get; private set; }
    }

    /// <summary>
    /// A 3D calculator node.
    /// </summary>
    [DataContract]
    public class TreeNodeParameterConcrete3DTransport : TreeNodeTransportAbstract
    {
        public TreeNodeParameterConcrete3DTransport(ITreeNode node, NodeStatistic statistic, IToolboxCalculatorInfo calculator)
            : base(node, statistic)
        {
            Calculator = calculator;
        }

        [DataMember]
        public IToolboxCalculatorInfo Calculator { get; private set; }
    }

    /// <summary>
    /// The node grouping the profilers of one type.
    /// </summary>
    [DataContract]
    public class TreeNodeProfilerTypeTransport : TreeNodeTransportAbstract
    {
        /// <summary>
        /// Holds the category type of the grouped profilers, not a profiler itself. The individual
        /// profilers appear as TreeNodeProfileTransport nodes.
        /// </summary>
        public TreeNodeProfilerTypeTransport(ITreeNode node, NodeStatistic statistic, EnCategoryType profilerType)
            : base(node, statistic)
        {
            ProfilerType = profilerType;
        }

        [DataMember]
        public EnCategoryType ProfilerType { get; private set; }
    }

    /// <summary>
    /// A profiler node.
    /// </summary>
    [DataContract]
    public class TreeNodeProfileTransport : TreeNodeTransportAbstract
    {
        public TreeNodeProfileTransport(ITreeNode node, NodeStatistic statistic, IProfilerToolboxObjectInfo profiler)
            : base(node, statistic)
        {
            Profiler = profiler;
        }

        [DataMember]
        public IProfilerToolboxObjectInfo Profiler { get; private set; }
    }

    /// <summary>
    /// A metaboliser node.
    /// </summary>
    [DataContract]
    public class TreeNodeMetaboTransport : TreeNodeTransportAbstract
    {
        /// <summary>
        /// The metabolism argument comes before the statistic here, unlike every other constructor
        /// in this file, so callers must pass them in this order.
        /// </summary>
        public TreeNodeMetaboTransport(ITreeNode node, IMetabolismToolboxObjectInfo metabolism, NodeStatistic statistic)
            : base(node, statistic)
        {
            Metabolism = metabolism;
        }

        [DataMember]
        public IMetabolismToolboxObjectInfo Metabolism { get; private set; }
    }

    /// <summary>
    /// A node profiling the metabolites of a metaboliser.
    /// </summary>
    [DataContract]
    public class TreeNodeProfileWithMetaboTransport : TreeNodeTransportAbstract
    {
        /// <summary>
        /// Carries both the profiler and the metaboliser, so the client can tell which profiler is
        /// applied to the metabolites of which metaboliser.
        /// </summary>
        public TreeNodeProfileWithMetaboTransport(ITreeNode node, NodeStatistic statistic, IProfilerToolboxObjectInfo profiler,
            IMetabolismToolboxObjectInfo metabolism)
            : base(node, statistic)
        {
            Profiler = profiler;
            Metabolism = metabolism;
        }

        [DataMember]
        public IProfilerToolboxObjectInfo Profiler { get; private set; }

        [DataMember]
        public IMetabolismToolboxObjectInfo Metabolism { get; private set; }
    }
}
