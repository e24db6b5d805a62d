using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using System.Linq;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Server.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using Toolbox.General;
using Toolbox.Declarations;
using Toolbox.General.EndpointTree.SubstanceId;
using Toolbox.General.Substance;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.SubstanceID
{
    /// <summary>
    /// Tree node for displaying the substance type
    /// </summary>
    public class PredefinedSubstanceType : ResultProvider, ITreeNodePredefinedSubstanceType
        {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">the parent, where this node belongs to</param>
        public PredefinedSubstanceType(ResultProvider parent) : base(parent)
        {

        }

        /// <summary>
        /// Captiont to be shown in the tree
        /// </summary>
        public override string Caption => global::Toolbox.General.Resource1.TreeNodeCategory_Substance_Type;

        /// <summary>
        /// Overriding GetResults
        /// </summary>
        /// <param name="task">the current task for <paramref name="chemList"/></param>
        /// <param name="chemList"> current list of chemicals</param>
        /// <param name="aggregated">true, if result must be aggregated</param>
        /// <param name="results">the results dictionary to be filled</param>
        public override void GetResults(IDomainTask task, StructureList chemList, bool aggregated, IDictionary<IStructure, List<ToolboxResult>> results)
            {

            // Every chemical key receives a result, regardless of chemList or the aggregated flag.
            // The value for each key must be an existing list.
            foreach (var chem in results.Keys)
                {
                results[chem].Add(new PredefinedSubstanceTypeResult());
                }
            }

        /// <summary>
        /// Overriding CanWorkDirectly
        /// </summary>
        public override bool CanWorkDirectly(IStructure structure, IDomainTask myTask) => true;

        /// <summary>
        /// Overriding ToTransportNode
        /// </summary>
        public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, RENDALOR.Toolbox.CS.Declarations.Results.TreeNodeTransporter nodeTransporter)
            {
            return new RENDALOR.Toolbox.CS.Declarations.EndpointTree.TreeNodePredefinedSubstanceTypeTransport(this, this.GetNodeStatistic(theList));
            }

        /// <summary>
        /// Overriding GetNodeStatistic
        /// </summary>
        public override NodeStatistic GetNodeStatistic(AbstractListContainer forList)
            {
            // This node never reports a statistic, so its transport node is built with null.
            return null;
            }

 

        /// <summary>
        /// Overriding GetExplainableResult
        /// </summary>
        public override void GetExplainableResults(List<ServerExplainableResult> expResult, IStructure chemical, StructureList chemHolderList, StructureList dataHolderList, StructureList orphanListRoot, bool aggregated, IDomainTask objectSource)
            {
            // The explanation carries empty display texts and no toolbox object. As a result, it
            // adds no dependency on a metabolizer or similar object.
            ServerExplainableResult explResult = new ServerExplainableResult(this, chemical, chemHolderList, "", "", "EXPLAIN-SUBSTANCEINFO-C384AC14-C073-45F1-AD45-171CF652B263", null);

            // Exactly one explanation is added per call, whatever the chemical.
            expResult.Add(explResult);

            }
        }


    /// <summary>
    /// Tree node for displaying the smiles
    /// </summary>
    public class SmilesResultProvider : ResultProvider, ITreeNodeSmiles
        {

        /// <summary>
        /// Overriding ToTransportNode
        /// </summary>
        public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, RENDALOR.Toolbox.CS.Declarations.Results.TreeNodeTransporter nodeTransporter)
            {
            return new RENDALOR.Toolbox.CS.Declarations.EndpointTree.TreeNodeSmilesTransport(this, this.GetNodeStatistic(theList));
            }


        /// <summary>
        /// Overriding GetNodeStatistic
        /// </summary>
        public override NodeStatistic GetNodeStatistic(AbstractListContainer theList)
            {

            // Only a StructureList can be counted. Any other container type yields no statistic.
            StructureList chemList = theList as StructureList;

            if (chemList == null)
                {
                return null;
                }

            // Counts only chemicals whose RSmiles has non-whitespace text. For example, SMILES
            // values "CCO", "" and "  " give a count of 1.
            int hasSmilesCount = chemList.Count(c => !string.IsNullOrWhiteSpace(c.RSmiles));            

            return new ChemicalCountStatistics(hasSmilesCount);
            }



        /// <summary>
        /// Captiont to be shown in the tree
        /// </summary>
        public override string Caption => global::Toolbox.General.Resource1.TreeNodeCategory_SubstanceId_SMILES;

         

        /// <summary>
        /// Overriding GetResults
        /// </summary>
        /// <param name="task">the current task for <paramref name="chemList"/></param>
        /// <param name="chemList"> current list of chemicals</param>
        /// <param name="aggregated">true, if result must be aggregated</param>
        /// <param name="results">the results dictionary to be filled</param>
        public override void GetResults(IDomainTask task, StructureList chemList, bool aggregated, IDictionary<IStructure, List<ToolboxResult>> results)
            {

            foreach (var chem in results.Keys)
                {
                // Every chemical gets a SmilesResult, even when its RSmiles is null or blank. The
                // results therefore can hold blank entries that the statistic does not count.
                results[chem].Add(new SmilesResult(chem.RSmiles));
                }
            }

        /// <summary>
        /// Overriding CanWorkDirectly
        /// </summary>
        public override bool CanWorkDirectly(IStructure structure, IDomainTask myTask) => true;


        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"></param>
        public SmilesResultProvider(ResultProvider parent) : base(parent)
            {
            }
        #endregion


        }
    }
