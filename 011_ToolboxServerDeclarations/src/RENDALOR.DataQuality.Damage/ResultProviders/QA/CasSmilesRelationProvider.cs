/*
 * Attaches a CAS/SMILES relation quality result to structures. GetResults splits the structures in
 * the results dictionary into those that are a RegisteredSubstance and those that are not. The
 * others share one Unknown result. Registered substances are looked up in one batch through an
 * IQaRepository taken from the task's container. GetRelation does the same lookup for a single
 * structure. CanWorkDirectly returns true, so explanation never decomposes a structure and yields
 * one explainable result per chemical.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.QA;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using Toolbox.General;
using Toolbox.General.EndpointTree.SubstanceId;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.QA
{
    public class CasSmilesRelationProvider:ResultProvider, ITreeNodeQaCasSmilesRelation
    {
        public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, TreeNodeTransporter nodeTransporter)
        {
            return new TreeNodeCasSmilesRelationTransport(this, GetNodeStatistic(theList));
        }

        /// <summary>
        /// Get Node statistics
        /// </summary>
        /// <param name="forList"></param>
        /// <returns></returns>
        public override NodeStatistic GetNodeStatistic(AbstractListContainer forList)
        {
            // No statistic is computed, so the transport node built in ToTransportNode receives
            // null.
            return null;
        }

        public override string Caption => global::Toolbox.General.Resource1.TreeNodeCategory_Substance_CasSmilesRelation;

        public override void GetResults(IDomainTask task, StructureList chemList, bool aggregated, IDictionary<IStructure, List<ToolboxResult>> results)
        {   var src=task.DomainObjectSource;

            // Indexing a lookup with a key it does not contain yields an empty sequence, so both
            // loops below are safe when every structure falls into one group.
            var structurs = results.Keys.ToLookup(c => c is RegisteredSubstance);

            // One result instance is added to every non-registered structure's list.
            ToolboxResult unknownCasSmilesRelation = new CasSmilesRelationResult(RelationQuality.Unknown);

            foreach (var item in structurs[false])
            {
                results[item].Add(unknownCasSmilesRelation);
            }

            var knownSubstances = structurs[true].Select(k => (RegisteredSubstance)k).ToList();

            // The repository is disposed when the batch query and result assignment are done.
            using (var src2 = src.Container.GetInstance<IQaRepository>())
            {
                var relation = src2.GetCasSmilesRelationQuality(knownSubstances);

                // Zip pairs qualities with substances by position and stops at the shorter
                // sequence. The repository must return qualities in the order of knownSubstances,
                // and any substance past the end of the returned sequence gets no result.
                foreach (var item in relation.Zip(knownSubstances, (a, b) => new {a, b}))
                {
                    results[item.b].Add(new CasSmilesRelationResult(item.a));
                }
            }
        }

        public static RelationQuality GetRelation(IDomainTask task, IStructure struc)
        {
            var src = task.DomainObjectSource;
            using (var ssrc = src.Container.GetInstance<IQaRepository>())
            {
                // A repository is still created for a non-registered structure, but only
                // registered substances are queried; all others give Unknown.
                return struc is RegisteredSubstance r ? ssrc.GetCasSmilesRelationQuality(r) : RelationQuality.Unknown;
            }
        }

        public override bool CanWorkDirectly(IStructure structure, IDomainTask myTask)
        {
            // Returning true makes GetResultsByComponents call GetExplainableResults on the
            // structure itself instead of decomposing it into components.
            return true;
        }

        public CasSmilesRelationProvider(ResultProvider parent) : base(parent)
        {
        }

        public override void GetExplainableResults(List<ServerExplainableResult> expResult, IStructure chemical, StructureList chemHolderList
            , StructureList dataHolderList, StructureList orphanListRoot, bool aggregated, IDomainTask objectSource)
        {
            ServerExplainableResult result = new ServerExplainableResult(this, chemical, chemHolderList, "", "", "EXPLAIN-QACASSMILESRELATION-C67880FD-101E-4F76-9E06-10FDFC636E73", null);
            expResult.Add(result);
        }
    }
}
