#region Using Directives

using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using RENDALOR.Toolbox.Server.Declarations.Results.Profiling;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using Toolbox.General;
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
    /// Profiler result provider resturns the result of a profiler
    /// only, independed on metabolism handling
    /// </summary>
    public class ProfileResultProvider : ResultProvider,
                                         ITreeNodeProfileConcrete,
                                         ICloneableProvider
    {
        #region Properties

        /// <summary>
        /// gets the profiler object info 
        /// </summary>
        public IProfilerToolboxObjectInfo Profiler { get; }

        /// <summary>
        /// Gets the profiler options
        /// </summary>
        /// <value>
        /// The profiler options.
        /// </value>
        public string ProfOptions { get; }

        #endregion Properties

        #region ToolboxObjectInfos

        /// <summary>
        /// Gets all referenecd toolboxobjects or sources
        /// </summary>
        public override IEnumerable<IToolboxObjectInfo> DependOnObjects
        {
            get
            {
                // Base dependencies come first and the profiler last, so derived overrides that
                // append after this still list the profiler ahead of their own objects.
                foreach (var refObj in base.DependOnObjects)
                    yield return refObj;

                yield return Profiler;
            }
        }

        #endregion ToolboxObjectInfos

        #region Public Methods

        /// <summary>
        /// Gets a local string for a value of result of this profiler object.
        /// </summary>
        /// <param name="category"></param>
        public string GetLocalString(string category)
        {
            // Always throws on the server, so nothing on this side may call it.
            throw new NotImplementedException("This needs to be called only on client side implementation");
        }

        #endregion Public Methods

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProfileResultProvider"/> class.
        /// </summary>
        /// <param name="profilerInfo">The profiler information.</param>
        /// <param name="profOptions">The profiler options.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="categoryMode">if set to <c>true</c> [category mode].</param>
        public ProfileResultProvider(IProfilerToolboxObjectInfo profilerInfo, string profOptions, ResultProvider parent, bool categoryMode)
            : base(parent)
        {
            Profiler = profilerInfo;
            ProfOptions = profOptions;
            // Caption reads CategoryMode together with Profiler, so the mode is set only after the
            // profiler is assigned.
            SetCategoryMode(categoryMode);
        }

        /// <summary>
        /// Clone Constructor
        /// </summary>
        protected ProfileResultProvider(ProfileResultProvider copyFrom, ResultProvider parent) :
            base(copyFrom, parent)
        {
            Profiler = copyFrom.Profiler;
            ProfOptions = copyFrom.ProfOptions;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public virtual ResultProvider Clone(ResultProvider toParent)
        {
            // Derived providers must override this, or their clones would come back as a plain
            // ProfileResultProvider and lose their extra state.
            return new ProfileResultProvider(this, toParent);
        }

        #endregion Constructors

        #region ITreeNode

        /// <summary>
        /// Display caption.
        /// </summary>
        public override string Caption
        {
            get
            {
                // In category mode the profiler caption is wrapped by
                // CategoricalProfilingProducer, otherwise it is shown unchanged.
                return CategoryMode ?
                    ToolboxConsts.CategoricalProfilingProducer(Profiler.Caption) : Profiler.Caption;
            }
        }
        #endregion ITreeNode       

        #region Prediction


        /// <summary>
        /// Collects the results from the results list and fill the results 
        /// dictionary for this object.
        /// </summary>
        /// <param name="task"></param>
        /// <param name="chemList"></param>
        /// <param name="aggregated"></param>
        /// <param name="results"></param>
        public override void GetResults(IDomainTask task,
                                        StructureList chemList,
                                        bool aggregated,
                                        IDictionary<IStructure, List<CS.Declarations.Results.ToolboxResult>> results)
        {
            // Only structures already present as keys are filled; no key is added here, and each
            // results[st] must hold a list.
            foreach (IStructure st in results.Keys)
            {
                // Structures with no stored profiling results for this provider are skipped and
                // keep their existing entries.
                if (!chemList.GetResults(this, st, out List<IProfilingResult> res))
                    continue;

                var tbRes = ToolboxResult(res);

                if (tbRes.Count > 0)
                    results[st].AddRange(tbRes);
            }
        }


        private List<CS.Declarations.Results.ToolboxResult> ToolboxResult(IEnumerable<IProfilingResult> pRes)
        {
            return pRes.Select((pr) =>
            {
                // Plain results become one entry holding all profiles in the profiler's category
                // order; category results become a single string result that carries its warning.
                if (!(pr is ProfilingCategoryResult prCat))
                {
                    List<string> cats = pr.Profiles.ToList<string>();
                    global::Toolbox.General.Helper.ProfilingHelper.SortCategories(Profiler, cats);
                    return new ToolboxProfilingResult(cats);
                }
                else
                    return (CS.Declarations.Results.ToolboxResult)new SimpleStringResult(prCat.CategoryResult, prCat.Warning);
            }).ToList();
        }


        /// <summary>
        /// Get the ExplainableResult.
        /// </summary>
        /// <param name="expResult">The exp result.</param>
        /// <param name="chemical">The chemical.</param>
        /// <param name="chemHolderList">The chem holder list.</param>
        /// <param name="dataHolderList">The data holder list.</param>
        /// <param name="orphanListRoot">The orphan list root.</param>
        /// <param name="aggregated">if set to <c>true</c> [aggregated].</param>
        /// <param name="objectSource">The object source.</param>
        public override void GetExplainableResults(List<ServerExplainableResult> expResult,
                                                   IStructure chemical,
                                                   StructureList chemHolderList,
                                                   StructureList dataHolderList,
                                                   StructureList orphanListRoot,
                                                   bool aggregated,
                                                   IDomainTask objectSource)
        {
            // Without stored results nothing is added to expResult.
            if (!dataHolderList.GetResults(this, chemical, out List<IProfilingResult> profilingResults))
                return;

            List<ServerExplainableResult> profResults = new List<ServerExplainableResult>();
            foreach (var pres in profilingResults)
            {
                // Each profile name becomes its own node, with caption and payload both set to the
                // name and the profiler's explainer; a category result gets one node with an empty
                // explainer.
                if (!(pres is ProfilingCategoryResult categRes))
                    profResults.AddRange(pres.Profiles.Select(categ => new ServerExplainableResult(this, chemical, chemHolderList, categ,
                                                                                                   categ, Profiler.ResultsExplainer, Profiler)));
                else
                    profResults.Add(new ServerExplainableResult(this, chemical, chemHolderList, categRes.CategoryResult,
                                                                categRes.CategoryResult, String.Empty, Profiler));
            }
            // Nesting is done before the results are handed out, so expResult receives only the
            // top-level nodes.
            ToTree(profResults);
            expResult.AddRange(profResults);
        }

        /// <summary>
        /// To the tree.
        /// </summary>
        /// <param name="profilingResults">The profiling results.</param>
        private void ToTree(List<ServerExplainableResult> profilingResults)
        {
            // Captions use " >> " as a level separator: "A", "A >> B" and "A >> B >> C" end up as
            // A with child B, and B with child C.
            bool found;
            do
            {
                found = false;
                for (int i = 0; i < profilingResults.Count; i++)
                {
                    var tryRoot = profilingResults[i];
                    string tryCaption = tryRoot.Caption + " >> ";
                    // Only captions starting with the full "caption >> " prefix count as children,
                    // so "AB" is never placed under "A".
                    var childs = profilingResults.Where(c => c != tryRoot && c.Caption.StartsWith(tryCaption)).ToList();
                    if (childs.Any())
                    {
                        AddChlds(tryRoot, tryCaption, childs);
                        // The moved children leave this level; after that, nothing left here
                        // carries the root's prefix.
                        profilingResults.RemoveAll(childs.Contains);
                        found = true;
                        // The scan restarts because RemoveAll shifted the indices; the loop ends
                        // once no caption prefixes another.
                        break;
                    }
                }
            } while (found);
        }

        /// <summary>
        /// Adds the childs.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="rootCaption">The root caption.</param>
        /// <param name="childs">The childs.</param>
        private void AddChlds(ServerExplainableResult root, string rootCaption, List<ServerExplainableResult> childs)
        {
            // A node that gains children loses its explainer, so only leaves keep the profiler's
            // explainer.
            root.SetExplainer(String.Empty);
            foreach (var child in childs)
            {
                // Dropping the "root >> " prefix turns "A >> B >> C" under root A into "B >> C",
                // which the recursive call then nests again.
                string caption = child.Caption.Remove(0, rootCaption.Length).Trim();
                child.SetCaption(caption);
                root.ChildResults.Add(child);
            }
            ToTree(root.ChildResults);
        }

        #endregion Prediction

        #region Public Members

        /// <summary>
        /// Determines whether this instance can work directly.
        /// </summary>
        /// <param name="structure">The structure.</param>
        /// <param name="myTask">My task.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can work directly] the specified structure; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanWorkDirectly(IStructure structure, IDomainTask myTask)
        {
            // The decision is left to the domain profiler found by this profiler's Guid.
            var info = myTask.DomainObjectSource.GetObject<IDomainToolboxProfiler>(Profiler.Guid);
            return info.CanWorkDirectly(structure);
        }

        /// <summary>
        /// Compares the specified units of comparison.
        /// </summary>
        /// <param name="a">The first unit of comparison.</param>
        /// <param name="b">The second unit of comparison.</param>
        /// <param name="domain">The domain of comparison.</param>
        public override int Compare(UnitOfComparison a, UnitOfComparison b, DomainOfComparison domain)
        {
            return ResultProviderSortHelper.CompareProfile(this, a, b, domain);
        }


        /// <summary>
        /// Creates a transport node for goinag to client.
        /// </summary>
        /// <param name="theList">The list.</param>
        /// <param name="nodeTransporter">The node transporter.</param>
        public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, TreeNodeTransporter nodeTransporter)
        {
            return new TreeNodeProfileTransport(this, GetNodeStatistic(theList), Profiler);
        }

        #endregion Public Members


        /// <summary>
        /// Gets the node statistic for the given list.
        /// </summary>
        /// <param name="forList">For list.</param>
        public override NodeStatistic GetNodeStatistic(AbstractListContainer forList)
        {
            return GetContainedResultsStatistic(forList, false);
        }


    }
}
