using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.Results;
using RENDALOR.Toolbox.Server.Declarations.Results.Profiling;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using RENDALOR.Toolbox.Server.Declarations.Tools;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using Toolbox.Declarations;
using Toolbox.General.Objects;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using Toolbox.General;
using Toolbox.General.EndpointTree.Profiling;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.Profiling
    {


    /// <summary>
    /// Result provider for a concrete metabolism node
    /// </summary>
    public class MetabolismResultProvider : ResultProvider, ITreeNodeMetabolismConcrete, ICloneableProvider
        {
        #region Properties


        /// <summary>
        /// Gets the metabolizer, if this node is for a concrete metabolizer node, otherwise null
        /// </summary>
        public IMetabolismToolboxObjectInfo Metabolism { get; }

        /// <summary>
        /// The metabolism options for this result. This is used when put this provider onto the stack (PutOnStack)
        /// </summary>
        public string MetabolismOptions { get; }

        #endregion Properties

        #region Construiction
        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        /// <param name="metabolizerInfo">MetabolizerDescriptor</param>
        /// <param name="metaboOptions">The option string for metabolism calculation which specifies the quantity of metabolic steps.</param>
        /// <param name="parent">if node is parent node, set parent = null, </param>
        public MetabolismResultProvider(IMetabolismToolboxObjectInfo metabolizerInfo, string metaboOptions, ResultProvider parent) : base(parent)
            {
            this.Metabolism = metabolizerInfo;
            this.MetabolismOptions = metaboOptions;
            }


        /// <summary>
        /// Used only by Clone. The copy shares the same Metabolism object and options string and is
        /// attached to the given parent.
        /// </summary>
        private MetabolismResultProvider(MetabolismResultProvider copyFrom, ResultProvider parent) : base(copyFrom, parent)
            {
            this.Metabolism = copyFrom.Metabolism;
            this.MetabolismOptions = copyFrom.MetabolismOptions;
            }


        /// <summary>
        /// Overriding Clone
        /// </summary>
        public ResultProvider Clone(ResultProvider toParent)
            {
            return new MetabolismResultProvider(this, toParent);
            }

        #endregion Construction

        /// <summary>
        /// Caption of the node.
        /// </summary>
        public override string Caption => Metabolism.Caption;

        /// <summary>
        /// Overriding DependOnObjects
        /// </summary>
        public override IEnumerable<IToolboxObjectInfo> DependOnObjects
            {
            get
                {
                // Base dependencies come first, then the metabolizer itself, so this node depends
                // on its metabolizer object.
                foreach (var depObj in base.DependOnObjects) yield return depObj;

                yield return Metabolism;
                }
            }


        #region Result Calculation

        /// <summary>
        /// THIS MUST BE IN ALL COMPUTED RESULT NODES:
        /// Computes Core data for all supplied chemicals; Result is then added to
        /// the results dictionary or put as extended data of the chemical. 
        /// (Extension property was designed for better task usage and performance)
        /// </summary>
        /// <param name="task">the computation task object</param>
        /// <param name="chemList">the list containing the chemicals to compute</param>
        /// <param name="aggregated">TRUE, if one result must be aggregated (for example for HLC in Henry module)</param>
        /// <param name="results">the results dictionary which holds for each chemical its result</param>
        public override void GetResults(IDomainTask task, StructureList chemList, bool aggregated, IDictionary<IStructure, List<ToolboxResult>> results)
            {
            // Iterates the keys of the dictionary, not chemList, so only chemicals already present
            // in results are filled. Each key's value must be an existing list.
            foreach (var chem in results.Keys)
                {
                List<IMetabolismResult> metaboResults;
                // Chemicals with no stored metabolism data are skipped, and their list is left
                // untouched.
                if (!chemList.GetResults(this, chem, out metaboResults)) continue;
                // The projection is lazy; AddRange enumerates it, converting each metabolism
                // result once.
                var toolboxResults = metaboResults.Select(profRes => profRes.GetTransportResult());
                results[chem].AddRange(toolboxResults);
                }
            }


        /// <summary>
        /// Overriding GetExplainableResults
        /// </summary>
        public override void GetExplainableResults(List<ServerExplainableResult> expResult, IStructure chemical, StructureList chemHolderList, StructureList dataHolderList, StructureList orphanListRoot, bool aggregated, IDomainTask task)
            {
            // Delegates to the static helper, which can also be called for other metabolism nodes.
            GetMetaboExplainableResults(this, Metabolism, expResult, chemical, chemHolderList, dataHolderList, orphanListRoot, task);
            }


        /// <summary>
        /// Helper function for filling in explanation-to-results info
        /// </summary>
        /// <remarks>
        /// This is seperated from the above function to allow recursive calls (we need explanations - results matching. We use RequestID-ExplanationID mathcing
        /// because result-explain objects, being marked as explainable, can be repeaded multple times)
        /// </remarks>
        // ReSharper disable once TooManyArguments
        public static void GetMetaboExplainableResults(MetabolismResultProvider metaboNode, IMetabolismToolboxObjectInfo metabolism, List<ServerExplainableResult> expResult, IStructure chemical, StructureList chemHolderList, StructureList dataHolderList, StructureList orphanListRoot, IDomainTask task)
            {
            List<IMetabolismResult> metaboResults;
            // Without stored results for this node and chemical, no explanation is added at all.
            // An empty list is treated the same way.
            if (!dataHolderList.GetResults(metaboNode, chemical, out metaboResults)) return;
            if (metaboResults.Count == 0) return;

            // Only the first stored metabolism result is explained. Any further results for the
            // same chemical get no explanation entry of their own.
            IMetabolismResult metaboResult = metaboResults[0];

            string displayText;
            ServerExplainableResult expRes;

            bool dummyBool;
            displayText = metaboResult.GetTransportResult().GetSimpleText(metaboNode, out dummyBool);
            expRes = new ServerExplainableResult(metaboNode, chemical, chemHolderList, displayText, string.Empty, "EXPLAIN-ChemicalList-9FCB71B0-9361-425C-81AA-C45EF2BCCF5B", metabolism);

            // A NoMetaboliteResult still yields an explanation with its display text, but no
            // metabolite list is attached to it.
            if (!(metaboResult is NoMetaboliteResult))
                {
                // when there is a metabolite
                ListMultiplicationOptions metaboMultOptions = new ListMultiplicationOptions(MultiplicationType.Metabolite, metabolism.Guid);

                // The metabolites are built into a list under orphanListRoot, using the owner
                // document of the data holder list rather than the chemical holder list.
                StructureList metabolites = MixtureTools.DecomposeChemical(dataHolderList.OwnerDocument, orphanListRoot, chemical,
                    metaboMultOptions, false, false, task);

                expRes.SetExplainLit(metabolites, true);
                }

            // The explanation is added whether or not metabolites were attached.
            expResult.Add(expRes);
            }

        /// <summary>
        /// Overriding CanWorkDirectly
        /// </summary>
        public override bool CanWorkDirectly(IStructure structure, IDomainTask myTask)
            {
            // Multi-constituent substances are rejected here, while every other structure is
            // accepted. Metabolism is therefore never handled directly on a mixture as a whole.
            return !(structure is Substance.MultiConstituentSubstance);
            }

        #endregion Result calculation

        /// <summary>
        /// Gets the first metabolism result of the chemical, or null if there is none
        /// </summary>
        public IMetabolismResult GetResultsForChem(StructureList chemList, IStructure chem)
            {
            List<IMetabolismResult> results;
            // Returns null both when nothing is stored and when the stored list is empty.
            return chemList.GetResults(this, chem, out results) ? results.FirstOrDefault() : null;
            }

        /// <summary>
        /// Overriding Compare
        /// </summary>
        public override int Compare(UnitOfComparison a, UnitOfComparison b, DomainOfComparison domain)
            {
            return ResultProviderSortHelper.CompareMetabolism(this, a, b, domain);
            }

        /// <summary>
        /// Overriding ToTransportNode
        /// </summary>
        public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, TreeNodeTransporter nodeTransporter)
            {

            return new TreeNodeMetaboTransport(this, this.Metabolism, GetNodeStatistic(theList));
            }

        /// <summary>
        /// Overriding GetNodeStatistic
        /// </summary>
        public override NodeStatistic GetNodeStatistic(AbstractListContainer forList)
            {

            return GetContainedResultsStatistic(forList, false);

            }



        }
    }
