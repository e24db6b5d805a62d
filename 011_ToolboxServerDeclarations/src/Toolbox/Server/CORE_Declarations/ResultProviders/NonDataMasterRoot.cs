/*
 * Defines a root tree node that holds the substance-ID, parameters and profiling subtrees but
 * holds no result data of its own. The two fixed subtrees can each be assigned once, and assigning
 * one also registers it as a child node. The profiling subtree is found among the child nodes
 * rather than kept in a field. Asking this root for results, for a transport node or for
 * statistics throws, so callers must go to its subtrees for data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.Profiling;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.SubstanceID;
using global::Toolbox.General.EndpointTree.Roots;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.Parameters;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using System.Linq;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders
{
    public class NonDataMasterRoot : ResultProvider, ITreeNodeNonDataMasterRoot
    {
        private TreeNodeRootSubstanceId _substanceIdsRoot;
        private TreeNodeParametersRoot _parametersRoot;

        public NonDataMasterRoot()
            : base(null)
        {

        }

        /// <summary>
        /// Copy constructor: the substance-ID and parameters subtrees are shared by reference with
        /// the source, while the profiling subtree is cloned so the copy gets its own node parented
        /// to this root.
        /// </summary>
        public NonDataMasterRoot(NonDataMasterRoot fromOther)
            :base(null)
        {
            // The backing fields are still null here, so these one-time setters accept the values
            // instead of throwing.
            SubstanceIdsRoot = fromOther.SubstanceIdsRoot;
            ParametersRoot = fromOther.ParametersRoot;
            var profilingRoot = fromOther.ProfilingRoot;
            if (profilingRoot != null)
            {
                TreeNodeProfilingRoot profRoot = profilingRoot.CloneToNewParent(this);
                AddChildNode(profRoot);
            }
        }

        /// <summary>
        /// Scans the child nodes on every read and returns the first profiling root found, or null
        /// when none has been added.
        /// </summary>
        public TreeNodeProfilingRoot ProfilingRoot => ChildNodes.FirstOrDefault(n => n is TreeNodeProfilingRoot) as TreeNodeProfilingRoot;

        public TreeNodeRootSubstanceId SubstanceIdsRoot
        {
            get { return _substanceIdsRoot; }
            // Assignable only while unset; a second assignment throws, so the subtree registered
            // by AddChildNode cannot be swapped out.
            set
            {
                if (_substanceIdsRoot != null)
                    throw new InvalidOperationException("Cannot change SubstanceIdsRoot");
                _substanceIdsRoot = value;
                AddChildNode(value);
            }
        }

        public TreeNodeParametersRoot ParametersRoot
        {
            get { return _parametersRoot; }
            set
            {
                if (_parametersRoot != null)
                    throw new InvalidOperationException("Cannot change ParametersRoot");
                _parametersRoot = value;
                AddChildNode(value);
            }
        }

        public override string Caption => "NON_DATA_ROOT";

        /// <summary>
        /// This root carries no data, so a query aimed at it throws and names the caption so the
        /// caller knows to query a subtree.
        /// </summary>
        public override void GetResults(IDomainTask task, StructureList chemList, bool aggregated, IDictionary<IStructure, List<ToolboxResult>> results)
        {
            throw new InvalidOperationException("Query data from: " + Caption);
        }      

        public override bool CanWorkDirectly(IStructure structure, IDomainTask myTask)
        {
            return true;
        }

        #region transport

        public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, TreeNodeTransporter nodeTransporter)
        {
            throw new InvalidOperationException("MasterRoot " + Caption + " cannot be transported!");
        }

        #endregion

        public override NodeStatistic GetNodeStatistic(AbstractListContainer forList)
        {
            throw new InvalidOperationException("MasterRoot " + Caption + " cannot be called for statistics!");
        }
    }
}
