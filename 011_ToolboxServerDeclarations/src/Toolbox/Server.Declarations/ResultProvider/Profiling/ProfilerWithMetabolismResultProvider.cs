#region Using Directives

using RENDALOR.MolGraph.Declarations;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using RENDALOR.Toolbox.Server.Declarations.Results.Profiling;
using RENDALOR.Toolbox.Server.Declarations.Substance;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Profiling;
using Toolbox.General.Helper;
using Toolbox.General.Objects;
using Toolbox.General.Substance;

using System;
using System.Collections.Generic;
using System.Linq;

#endregion Using Directives

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.Profiling
{
    /// <summary>
    /// result provider that gets profiling results and reorders them by the metabolisms
    /// </summary>
    public class ProfilerWithMetabolismResultProvider : ProfileResultProvider, ITreeNodeProfileWithMetabolism
    {
        #region Properties

        /// <summary>
        /// Gets the metabolism.
        /// </summary>
        /// <value>
        /// The metabolism.
        /// </value>
        public IMetabolismToolboxObjectInfo Metabolism { get; }

        /// <summary>
        /// Gets the metabo options.
        /// </summary>
        /// <value>
        /// The metabo options.
        /// </value>
        public string MetaboOptions { get; }

        #endregion Properties

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ProfilerWithMetabolismResultProvider"/> class.
        /// </summary>
        /// <param name="profilerInfo">The profiler information.</param>
        /// <param name="profOptions">The profiler options.</param>
        /// <param name="metabolismProvider">The metabolism provider.</param>
        /// <param name="parent">The parent.</param>
        public ProfilerWithMetabolismResultProvider(IProfilerToolboxObjectInfo profilerInfo,
            string profOptions, MetabolismResultProvider metabolismProvider, ResultProvider parent)
            : base(profilerInfo, profOptions, parent, false)
        {
            // Metabolism and its options are copied from the given provider; category mode is
            // always off for this provider.
            Metabolism = metabolismProvider.Metabolism;
            MetaboOptions = metabolismProvider.MetabolismOptions;
        }

        /// <summary>
        /// Clones the provider
        /// </summary>
        private ProfilerWithMetabolismResultProvider(ProfilerWithMetabolismResultProvider copyFrom, ResultProvider parent)
            : base(copyFrom, parent)
        {
            Metabolism = copyFrom.Metabolism;
            MetaboOptions = copyFrom.MetaboOptions;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public override ResultProvider Clone(ResultProvider toParent)
        {
            return new ProfilerWithMetabolismResultProvider(this, toParent);
        }
        #endregion Constructors

        #region ToolboxObjectInfos

        /// <summary>
        /// Gets the objects this object depends on
        /// </summary>
        public override IEnumerable<IToolboxObjectInfo> DependOnObjects
        {
            get
            {
                foreach (var refObj in base.DependOnObjects)
                    yield return refObj;

                // The metabolism is listed after the base dependencies, which already include the
                // profiler.
                yield return Metabolism;
            }
        }

        #endregion ToolboxObjectInfos

        #region Private Members

        /// <summary>
        /// Gets the metabo prof result.
        /// </summary>
        /// <param name="svrResult">The SVR result.</param>
        private ToolboxMetabolismProfilingResult GetMetaboProfResult(AggregatedProfilingResult svrResult)
        {
            var metaboResults = GetCategoryDictionary(svrResult);
            var keys = metaboResults.Keys.ToList(); ;
            global::Toolbox.General.Helper.ProfilingHelper.SortCategories(Profiler, keys);
            // Counts line up with the sorted keys: categories X with 3 structures and Y with 1,
            // sorted as [X, Y], give [3, 1]. The ushort cast wraps counts above 65535.
            var reslen = keys.Select(x => (ushort)metaboResults[x].Count).ToArray();
            var result = new ToolboxMetabolismProfilingResult(reslen, keys);

            return result;
        }

        /// <summary>
        /// Gets the category dictionary.
        /// </summary>
        /// <param name="svrResult">The SVR result.</param>
        private static Dictionary<string, List<IStructure>> GetCategoryDictionary(AggregatedProfilingResult svrResult)
        {
            var metaboResults = new Dictionary<string, List<IStructure>>();
            TraceResults(metaboResults, svrResult);
            return metaboResults;
        }

        /// <summary>
        /// Traces the results.
        /// </summary>
        /// <param name="metaboResults">The metabo results.</param>
        /// <param name="svrResult">The SVR result.</param>
        private static void TraceResults(IDictionary<string, List<IStructure>> metaboResults,
            AggregatedProfilingResult svrResult)
        {
            // Nested aggregated results are flattened recursively; only their leaf entries add
            // structures to the dictionary.
            foreach (var res in svrResult)
            {
                if (res.Value is AggregatedProfilingResult myAgg)
                {
                    TraceResults(metaboResults, myAgg);
                    continue;
                }
                foreach (var profile in res.Value.Profiles)
                {
                    if (!metaboResults.TryGetValue(profile, out var stList))
                    {
                        stList = new List<IStructure>();
                        metaboResults.Add(profile, stList);
                    }
                    // A structure is added once for each profile it carries, and once more every
                    // time it is reached again in another branch.
                    stList.Add(res.Key);
                }
            }
        }

        /// <summary>
        /// Determines whether this instance [can work directly] the specified structure.
        /// </summary>
        /// <param name="structure">The structure.</param>
        /// <param name="myTask">My task.</param>
        public override bool CanWorkDirectly(IStructure structure, IDomainTask myTask)
        {
            // Multi-constituent substances are refused; every other structure is accepted without
            // asking the profiler, unlike the base provider.
            return structure is MultiConstituentSubstance ? false : true;
        }

        /// <summary>
        /// Get the ExplainableResult.
        /// </summary>
        /// <param name="expResult">[out] The exp result.</param>
        /// <param name="chemical">The chemical.</param>
        /// <param name="chemHolderList">The chem holder list.</param>
        /// <param name="dataHolderList">The data holder list.</param>
        /// <param name="orphanListRoot">The orphan list root.</param>
        /// <param name="aggregated">if set to <c>true</c> [aggregated].</param>
        /// <param name="task">The task.</param>
        public override void GetExplainableResults(List<ServerExplainableResult> expResult, IStructure chemical,
            StructureList chemHolderList, StructureList dataHolderList, StructureList orphanListRoot, bool aggregated, IDomainTask task)
        {
            var exList = new List<ServerExplainableResult>();
            // The grandparent is expected to be a MetabolismResultProvider; if it is not, the `as`
            // cast passes null on.
            MetabolismResultProvider.GetMetaboExplainableResults(Parent.Parent as MetabolismResultProvider,
                Metabolism, exList, chemical, chemHolderList, dataHolderList, orphanListRoot, task);

            // More than one metabolism node makes SingleOrDefault throw; with none, nothing is
            // added.
            var exRes = exList.SingleOrDefault();
            if (exRes == null)
                return;

            AggregatedProfilingResult svrResult = null;
            // Only a single aggregated result is used; with no result, or one that is not
            // aggregated, the metabolism node is added without profile children.
            if (dataHolderList.GetResults<IProfilingResult>(this, chemical, out List<IProfilingResult> results))
                svrResult = results.SingleOrDefault() as AggregatedProfilingResult;

            if (svrResult != null)
            {
                var metaboResults = GetCategoryDictionary(svrResult);
                foreach (var mRes in metaboResults)
                {
                    // Each category node uses the metabolism as its source, and its explain list
                    // is narrowed to the structures that carry that category.
                    var profRes = new ServerExplainableResult(this, chemical, chemHolderList, mRes.Key,
                        mRes.Key, "EXPLAIN-ChemicalList-9FCB71B0-9361-425C-81AA-C45EF2BCCF5B", Metabolism);
                    profRes.SetExplainListAsSubSet(exRes.ExplainList, mRes.Value);
                    exRes.ChildResults.Add(profRes);
                }
                // This class's own ToTree runs here; the base provider keeps using its private
                // version, which neither formats counts nor adds structure leaves.
                ToTree(exRes.ChildResults);
            }

            expResult.Add(exRes);
        }

        /// <summary>
        /// To the tree.
        /// </summary>
        /// <param name="profilingResults">The profiling results.</param>
        private void ToTree(List<ServerExplainableResult> profilingResults)
        {
            bool found;
            do
            {
                found = false;
                for (int i = 0; i < profilingResults.Count; i++)
                {
                    var tryRoot = profilingResults[i];
                    string tryCaption = tryRoot.Caption + " >> ";
                    var childs = profilingResults.Where(c => c != tryRoot && c.Caption.StartsWith(tryCaption)).ToList();
                    if (childs.Any())
                    {
                        AddChilds(tryRoot, tryCaption, childs);
                        profilingResults.RemoveAll(childs.Contains);
                        found = true;
                        break;
                    }
                }
            } while (found);
            // Counts are formatted only after nesting at this level is done, so the " >> " prefix
            // matching never sees formatted captions.
            foreach (var result in profilingResults)
            {
                string caption = ToolboxMetabolismProfilingResult.FormatResult(result.ExistingSubStrucs.Count,
                    result.Caption);
                result.SetCaption(caption);
                // Nodes with children get no structure leaves; only the deepest categories list
                // their structures.
                if (result.ChildResults.Count != 0)
                    continue;

                foreach (var structure in result.ExistingSubStrucs)
                {
                    // Each leaf is captioned with the structure's SMILES, reuses the parent's
                    // payload and uses the profiler's explainer.
                    var childResult = new ServerExplainableResult(this, structure, result.ExistingParentList,
                        structure.RSmiles, result.StrPayload, Profiler.ResultsExplainer, Profiler);
                    result.ChildResults.Add(childResult);
                }
            }
        }

        /// <summary>
        /// Adds the childs.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="rootCaption">The root caption.</param>
        /// <param name="childs">The childs.</param>
        private void AddChilds(ServerExplainableResult root, string rootCaption, 
            IEnumerable<ServerExplainableResult> childs)
        {
            // Unlike the base AddChlds, the root keeps its explainer here.
            foreach (var child in childs)
            {
                string caption = child.Caption.Remove(0, rootCaption.Length).Trim();
                child.SetCaption(caption);
                root.ChildResults.Add(child);
            }
            ToTree(root.ChildResults);
        }


        /// <summary>
        /// Returns null when there are no stored results, when the list is empty, or when the first
        /// entry is not an aggregated result; entries after the first are ignored.
        /// </summary>
        public AggregatedProfilingResult GetRawResults(StructureList chemList, IStructure structure)
        {
            if (!chemList.GetResults(this, structure, out List<IProfilingResult> profResults))
                return null;

            if (!profResults.Any())
                return null;

            return profResults.First() as AggregatedProfilingResult;
        }

        #endregion Private Members

        #region Public Methods


        /// <summary>
        /// Collectes the results from the results list and fill the results 
        /// dictionary for this object.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="chemList">The chem list.</param>
        /// <param name="aggregated">if set to <c>true</c> [aggregated].</param>
        /// <param name="results">The results.</param>
        public override void GetResults(IDomainTask task, StructureList chemList, bool aggregated,
            IDictionary<IStructure, List<ToolboxResult>> results)
        {
            foreach (IStructure st in results.Keys)
            {
                var rawRes = GetRawResults(chemList, st);
                if (rawRes == null)
                    continue;

                // Each structure gets exactly one combined metabolism profiling result appended.
                results[st].Add(GetMetaboProfResult(rawRes));
            }
        }

        /// <summary>
        /// To the transport node.
        /// </summary>
        /// <param name="theList">The list.</param>
        /// <param name="nodeTransporter">The node transporter.</param>
        public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, TreeNodeTransporter nodeTransporter)
        {
            return new TreeNodeProfileWithMetaboTransport(this, GetNodeStatistic(theList), Profiler, Metabolism);
        }

        /// <summary>
        /// Gets the node statistic for the given list.
        /// </summary>
        /// <param name="forList">For list.</param>
        public override NodeStatistic GetNodeStatistic(AbstractListContainer forList)
        {
            return GetContainedResultsStatistic(forList, false);
        }
        #endregion Public Methods
    }
}
