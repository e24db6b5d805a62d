/*
 * Base class for the nodes of a result provider tree. Each node gets an Id from a static counter,
 * has an optional Parent, and owns a case-insensitive concurrent dictionary of children keyed by
 * caption. That dictionary is created lazily under a lock on the node. A Flags bit field holds
 * category mode, the result filter and the cover option. Subclasses fill results through
 * GetResults. GetResultsForChemical wraps that call for one chemical, and GetResultsByComponents
 * recursively decomposes structures a provider cannot handle directly, building a tree of
 * explainable results. Static counters track created, cloned and finalized instances.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RENDALOR.Toolbox.CS.Declarations;
using RENDALOR.Toolbox.CS.Declarations.Declarations;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using RENDALOR.Toolbox.Server.Declarations.Tools;
using Toolbox.General;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Roots;
using Toolbox.General.Metadata;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders
{
    /// <summary>
    /// Provider for toolbox results.
    /// 
    /// The providers form a tree: each node knows its parent and its child nodes,
    /// the results of a structure are collected from the nodes of the tree.
    /// </summary>
    public abstract class ResultProvider : ITreeNodeWithFlags, ITreeNode
    {
        #region static

        /// <summary>
        /// Empty child list(to avoid memory allocation)
        /// </summary>
        private static readonly IReadOnlyList<ResultProvider> EmptyChilds = new List<ResultProvider>();

        /// <summary>
        /// Tree id generator
        /// </summary>
        private static long _resultProviderIdGenerator; // System.Threading is used

        /// <summary>
        /// Result providers cloned
        /// </summary>
        private static long _resultProvidesCloned;

        /// <summary>
        /// Result providers freed/disposed
        /// </summary>
        private static long _resultProvidesFreed;

        #endregion

        /// <summary>
        /// If provides child node this variable holds not null value
        /// </summary>
        private ConcurrentDictionary<string, ResultProvider> _childNodes;

        /// <summary>
        /// Parent node - is null -> this is the root
        /// Readonly - is not thread safe if was settable override lock to save thread access
        /// </summary>
        public readonly ResultProvider Parent;

        public abstract TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, TreeNodeTransporter nodeTransporter);

        public abstract NodeStatistic GetNodeStatistic(AbstractListContainer forList);

        public abstract string Caption { get; }

        /// <summary>
        /// Implementations add to the lists already stored under each key of results; the keys
        /// decide which structures are handled. GetResultsForChemical relies on this by passing a
        /// one-entry dictionary and returning that entry's list.
        /// </summary>
        public abstract void GetResults(IDomainTask task, StructureList chemList, bool aggregated,
            IDictionary<IStructure, List<ToolboxResult>> results);

        /// <summary>
        /// All parents of the node, the nearest first
        /// </summary>
        public IReadOnlyList<ResultProvider> AllParents()
        {
            // Walks Parent links upward. A root returns an empty list; a node two levels down
            // returns its parent, then the root.
            List<ResultProvider> parents = new List<ResultProvider>();
            for (ResultProvider node = Parent; node != null; node = node.Parent)
            {
                parents.Add(node);
            }
            return parents;
        }

        public override int GetHashCode()
        {
            // The hash is the Id, moved up 16 bits in category mode. For example, Id 3 gives 3 in
            // normal mode and 196608 in category mode.
            int hash = Id;
            if (CategoryMode)
                hash <<= 16;
            return hash;
        }

        public IReadOnlyList<ResultProvider> ChildNodes
        {
            get
            {
                // Each call returns a new snapshot of the dictionary values, so callers can
                // iterate while children are added or removed. The shared empty list is returned
                // only while no child has ever been added.
                IReadOnlyList<ResultProvider> nodes = _childNodes?.Values.ToList();
                return nodes ?? EmptyChilds;
            }
        }

        public IReadOnlyList<ITreeNode> ChildTreeNodes
        {
            get
            {
                IReadOnlyList<ResultProvider> nodes = _childNodes?.Values.ToList();
                return nodes ?? EmptyChilds;
            }
        }

        /// <summary>
        /// Zero until the first child creates the dictionary.
        /// </summary>
        public int ChildNodesCount => _childNodes?.Count ?? 0;

        public bool CategoryMode => Flags.HasFlag(TreeNodeFlags.CategoryMode);

        protected void SetCategoryMode(bool newCategoryMode)
        {
            // Only the CategoryMode bit changes; all other flags keep their values.
            if (newCategoryMode)
                Flags |= TreeNodeFlags.CategoryMode;
            else
                Flags &= ~TreeNodeFlags.CategoryMode;
        }

        public override string ToString()
        {
            // For example, Id 5 with caption "Toxicity" gives "ID:5 Toxicity".
            return string.Format("ID:{0} {1}", Id, Caption);
        }

        /// <summary>
        /// Count of the chemicals having results for this node (and optionally for all of its child nodes)
        /// </summary>
        protected ChemicalCountStatistics GetContainedResultsStatistic(AbstractListContainer theList, bool addChildStat)
        {
            // Containers that are not a StructureList have no statistic, and the method returns
            // null.
            if (!(theList is StructureList chemList))
                return null;

            HashSet<IStructure> chemicals = chemList.GetChemicalsWithResults(this);
            // Merging into a set means a chemical with results in this node and in several
            // descendants is counted once.
            if (addChildStat)
            {
                List<ResultProvider> children = AllChildNodes();
                foreach (HashSet<IStructure> childChemicals in children.Select(child => chemList.GetChemicalsWithResults(child)))
                {
                    chemicals.UnionWith(childChemicals);
                }
            }
            return new ChemicalCountStatistics(chemicals.Count);
        }

        public bool HasChildNode(ResultProvider childNode)
        {
            // Without children there is nothing to search, so the lock is skipped.
            if (_childNodes == null)
                return false;
            lock (this)
            {
                return _childNodes.Values.Contains(childNode);
            }
        }

        public ResultProvider GetOrAdd(string caption, Func<ResultProvider, bool> compareFunc, Func<ResultProvider> createFunc)
        {
            // Lock-free fast path: an exact key lookup, which ignores case because of the
            // dictionary's comparer.
            if (_childNodes != null && _childNodes.TryGetValue(caption, out ResultProvider existing))
                return existing;

            lock (this)
            {
                // On the first child the dictionary is new and empty, so the search is skipped and
                // the created node is added directly.
                if (_childNodes == null)
                {
                    _childNodes = CreateChildDictionary();
                }
                else
                {
                    // Under the lock, a child matches by caption ignoring case or through
                    // compareFunc, so an existing child with a different caption can still be
                    // returned.
                    ResultProvider found = _childNodes.Values.FirstOrDefault(x =>
                        string.Equals(caption, x.Caption, StringComparison.InvariantCultureIgnoreCase) || compareFunc(x));
                    if (found != null)
                        return found;
                }

                // The new node is stored under its own Caption, not the caption argument. If that
                // Caption is already a key, TryAdd fails and an exception is thrown.
                ResultProvider created = createFunc();
                if (!_childNodes.TryAdd(created.Caption, created))
                    throw new InvalidOperationException("Cannot add child tree node: " + created);
                return created;
            }
        }

        public ResultProvider GetOrAdd(string caption, Func<ResultProvider> createFunc)
        {
            // The lock covers the whole call, including createFunc. Unlike the overload above, the
            // key is the caption argument, and the factory runs only when that caption is missing.
            lock (this)
            {
                if (_childNodes == null)
                {
                    _childNodes = CreateChildDictionary();
                }
                return _childNodes.GetOrAdd(caption, c => createFunc());
            }
        }

        public void AddChildNode(ResultProvider child)
        {
            lock (this)
            {
                // A null child is ignored, and the dictionary is not created.
                if (child == null)
                    return;
                if (_childNodes == null)
                {
                    _childNodes = CreateChildDictionary();
                }
                // A second child whose caption matches an existing key, ignoring case, causes an
                // exception.
                if (!_childNodes.TryAdd(child.Caption, child))
                    throw new InvalidOperationException("Cannot add child tree node: " + child);
            }
        }

        public void DeleteChildNode(ResultProvider provider)
        {
            // Removal happens without taking the lock. It throws if no child was ever added, and
            // throws on a failed removal by Caption only while CheckChildRemove is true.
            if (_childNodes == null)
                throw new ArgumentException("Try remove child but any: " + provider);
            if (!_childNodes.TryRemove(provider.Caption, out ResultProvider removed) && CheckChildRemove)
                throw new ArgumentException("Failed to remove child: " + provider);
        }

        /// <summary>
        /// Failing removal of a child node throws an exception
        /// </summary>
        protected virtual bool CheckChildRemove => true;

        private static ConcurrentDictionary<string, ResultProvider> CreateChildDictionary()
        {
            // The concurrency level comes from ToolboxConsts, the initial capacity is zero, and
            // keys compare with invariant culture ignoring case.
            return new ConcurrentDictionary<string, ResultProvider>(ToolboxConsts.SessionConcurrenceLevel, 0,
                StringComparer.InvariantCultureIgnoreCase);
        }

        private void CollectTree(List<ResultProvider> collection)
        {
            // All children of a node are appended before any of them is descended into. For a node
            // with children A and B, where A has child A1, the result is A, B, A1.
            IReadOnlyList<ResultProvider> children = ChildNodes;
            collection.AddRange(children);
            foreach (ResultProvider child in children)
                child.CollectTree(collection);
        }

        public List<ResultProvider> AllNodesInTree()
        {
            // AllNodesInTree puts this node first; AllChildNodes below leaves it out.
            List<ResultProvider> nodes = new List<ResultProvider> { this };
            CollectTree(nodes);
            return nodes;
        }

        public List<ResultProvider> AllChildNodes()
        {
            List<ResultProvider> nodes = new List<ResultProvider>();
            CollectTree(nodes);
            return nodes;
        }

        public IReadOnlyList<string> PathCaptions
        {
            get { return FullPath.Select(node => node.Caption).ToList(); }
        }

        /// <summary>
        /// Nodes from the top (below the master root) down to this node
        /// </summary>
        public IReadOnlyList<ResultProvider> FullPath
        {
            get
            {
                // Climbs from this node toward the root and stops before any ITreeNodeMasterRoot.
                // The stack reverses the order, so for master root M, then A, then this node B,
                // the path is A, B.
                Stack<ResultProvider> path = new Stack<ResultProvider>();
                for (ResultProvider node = this; node != null; node = node.Parent)
                {
                    if (node is ITreeNodeMasterRoot)
                        break;
                    path.Push(node);
                }
                return path.ToList();
            }
        }

        public IReadOnlyList<ResultProvider> GetCoveredSiblings(ResultProvider childNode)
        {
            // Returns the other children of this node that childNode.CoverNode accepts. With the
            // base CoverNode, which returns false, the list is empty.
            return ChildNodes.Where(child => child != childNode).Where(childNode.CoverNode).ToList();
        }

        public virtual IEnumerable<IToolboxObjectInfo> DependOnObjects
        {
            get { yield break; }
        }

        /// <summary>
        /// The counters are read without Interlocked. The active count is created plus cloned minus
        /// finalized, cast to int.
        /// </summary>
        public static long ResultProvidersCreated => _resultProviderIdGenerator + _resultProvidesCloned;

        public static int ResultProvidersActive =>
            (int) (_resultProviderIdGenerator + _resultProvidesCloned - _resultProvidesFreed);

        public int Id { get; }

        /// <summary>
        /// A root has no parent and reports -1.
        /// </summary>
        public int ParentId => Parent?.Id ?? -1;

        public ResultFilterType Filter
        {
            get
            {
                // The checks run in a fixed order, and the first bit found decides the result. The
                // setter keeps at most one filter bit set.
                if (Flags.HasFlag(TreeNodeFlags.FilterExperimental))
                    return ResultFilterType.Experimental;
                if (Flags.HasFlag(TreeNodeFlags.FilterEstimated))
                    return ResultFilterType.Estimated;
                if (Flags.HasFlag(TreeNodeFlags.FilterExperimentalAndEstimated))
                    return ResultFilterType.ExperimentalAndEstimated;
                if (Flags.HasFlag(TreeNodeFlags.FilterAverage))
                    return ResultFilterType.Average;
                if (Flags.HasFlag(TreeNodeFlags.FilterMinimum))
                    return ResultFilterType.Minimum;
                if (Flags.HasFlag(TreeNodeFlags.FilterMaximum))
                    return ResultFilterType.Maximum;
                return ResultFilterType.None;
            }
            set
            {
                // All six filter bits are cleared first, so None or any unlisted value leaves no
                // filter set.
                Flags &= ~(TreeNodeFlags.FilterExperimental | TreeNodeFlags.FilterEstimated |
                           TreeNodeFlags.FilterExperimentalAndEstimated |
                           TreeNodeFlags.FilterAverage | TreeNodeFlags.FilterMinimum | TreeNodeFlags.FilterMaximum);
                switch (value)
                {
                    case ResultFilterType.Experimental:
                        Flags |= TreeNodeFlags.FilterExperimental;
                        break;
                    case ResultFilterType.Estimated:
                        Flags |= TreeNodeFlags.FilterEstimated;
                        break;
                    case ResultFilterType.ExperimentalAndEstimated:
                        Flags |= TreeNodeFlags.FilterExperimentalAndEstimated;
                        break;
                    case ResultFilterType.Average:
                        Flags |= TreeNodeFlags.FilterAverage;
                        break;
                    case ResultFilterType.Minimum:
                        Flags |= TreeNodeFlags.FilterMinimum;
                        break;
                    case ResultFilterType.Maximum:
                        Flags |= TreeNodeFlags.FilterMaximum;
                        break;
                }
            }
        }

        public TreeNodeFlags Flags { get; protected set; }

        /// <summary>
        /// Create a node under the parent
        /// (for create sub classes)
        /// </summary>
        /// <param name="parent"></param>
        protected ResultProvider(ResultProvider parent)
        {
            // Interlocked gives each new node a distinct Id across threads; the long counter is
            // cast to int.
            Id = (int) Interlocked.Increment(ref _resultProviderIdGenerator);
            if (parent == null)
            {
                // For a root, Parent stays null.
                return;
            }
            Parent = parent;
        }

        protected ResultProvider(ResultProvider copyFrom, ResultProvider newParent)
        {
            // A copy keeps the source Id and Flags, so it hashes like the original. It is counted
            // as cloned, not created, and this constructor leaves it without children.
            Interlocked.Increment(ref _resultProvidesCloned);
            Id = copyFrom.Id;

            // copy flags
            Flags = copyFrom.Flags;

            Parent = newParent;
        }

        ~ResultProvider()
        {
            // Counts finalized nodes for ResultProvidersActive.
            Interlocked.Increment(ref _resultProvidesFreed);
        }

        public List<ToolboxResult> GetResultsForChemical(IStructure chemical, StructureList chemList, bool aggregated,
            IDomainTask objectSource)
        {
            // The subclass fills the list stored under the single key, and that same list is
            // returned.
            List<ToolboxResult> list = new List<ToolboxResult>();
            Dictionary<IStructure, List<ToolboxResult>> dictionary = new Dictionary<IStructure, List<ToolboxResult>>()
                {{chemical, list}};
            GetResults(objectSource, chemList, aggregated, dictionary);
            return list;
        }

        public IEnumerable<ServerExplainableResult> GetResultsByComponents(IStructure structure, StructureList strucOwnerList, StructureList dataHolderList, StructureList newListsRoot,
            bool aggregated, ICollection<StructureList> newListCollector, IDomainTask task)
        {   
            List<ServerExplainableResult> expResult = new List<ServerExplainableResult>();

            // The provider can work directly on the structure - single chemical
            if (CanWorkDirectly(structure, task))
            {
                // The direct branch ends the recursion: no component lists are created for this
                // structure.
                GetExplainableResults(expResult, structure, strucOwnerList, dataHolderList, newListsRoot, aggregated, task);
                return expResult;
            }
            // Decompose the chemical into components
           var result = ProduceWorkableChemicalList(strucOwnerList.OwnerDocument, structure, newListsRoot, task);
           // ProduceWorkableChemicalList below never returns null, but an override-free call can
           // still give a null list, which the next check handles.
           if (result == null) // No mixture
            {   
                return expResult;
            }
           StructureList structureList = result.Item1;
           if (structureList == null)
           {
               return expResult;
           }
            // The collector receives every component list created at any depth of the recursion.
            if (newListCollector != null)
            {
                newListCollector.Add(structureList);
            }

            // Get the children for each component
            for (int i = 0; i < structureList.Count; i++)
            {                
                // Adds one group result per component, using the list's custom header for both
                // text fields and the second item of the decomposition tuple.
                ServerExplainableResult rootGroupExplainableResult = new ServerExplainableResult(this, structureList[i], structureList
                     , structureList.CustomChemHeaders[i], structureList.CustomChemHeaders[i], null, result.Item2);
                expResult.Add(rootGroupExplainableResult);
                // Each component is processed with its own list as owner and as new root. The
                // recursion stops at structures the provider can handle directly or that yield no
                // component list.
                IEnumerable<ServerExplainableResult> expChildResult = GetResultsByComponents(structureList[i], structureList, dataHolderList, structureList, aggregated, newListCollector, task);
                if (expChildResult != null)
                {
                    rootGroupExplainableResult.ChildResults.AddRange(expChildResult);
                }
            }
            return expResult;
        }

        /// <summary>
        /// By default, no explainable result is added.
        /// </summary>
        public virtual void GetExplainableResults(List<ServerExplainableResult> expResult, IStructure chemical, StructureList chemHolderList,
            StructureList dataHolderList, StructureList orphanListRoot, bool aggregated, IDomainTask objectSource)
        {
            // If there is no result need to add anything
        }


        /// <summary>
        /// Produces a workable chemlist by decomposing the structure into its components.
        /// 
        /// Works with temp document
        /// </summary>
        /// <returns>Workable list</returns>
        public Tuple<StructureList, IToolboxObjectInfo> ProduceWorkableChemicalList(Document document, IStructure structure,
          StructureList parentList, IDomainTask myTask)
        {
            // The structure is decomposed with the NotDecompose multiplication type, and the last
            // two flags are passed as false.
            var multiplyRule = new ListMultiplicationOptions(MultiplicationType.NotDecompose);

            StructureList newWorkableList = document.DecomposeChemical(parentList, structure, multiplyRule, false, false, myTask);

            // The second item is null here, so group results built from this tuple carry null for
            // it.
            return new Tuple<StructureList, IToolboxObjectInfo>(newWorkableList, null);
        }


        /// <summary>
        /// Check can directly work on the structure see for example: cas_smiles relation provider
        /// </summary>
        /// <param name="structure"></param>
        /// <param name="myTask"></param>
        /// <returns></returns>
        public abstract bool CanWorkDirectly(IStructure structure, IDomainTask myTask);

        /// <summary>
        /// Check constraint can cover the metadata
        /// </summary>
        /// <param name="numMetaData"></param>
        /// <returns></returns>
        public virtual bool CoverNumMetaData(IDataMetaData numMetaData)
        {
            // By default, numeric metadata is not covered.
            return false;
        }

        /// <summary>
        /// Can cover these tree nodes?
        /// </summary>
        public bool CanCover
        {
            get => Flags.HasFlag(TreeNodeFlags.CanCover);
            set
            {
                // Only the CanCover bit changes.
                if (value)
                    Flags |= TreeNodeFlags.CanCover;
                else
                    Flags &= ~TreeNodeFlags.CanCover;
            }
        }

        

        /// <summary>
        /// Check constraint can cover the string metadata
        /// </summary>
        /// <param name="strMetaData"></param>
        /// <returns></returns>
        public virtual bool CoverStrMetaData(IStringMetaData strMetaData)
        {
            // By default, string metadata is not covered.
            return false;
        }

        /// <summary>
        /// Check constraint can cover the node result provider
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public virtual bool CoverNode(ResultProvider node)
        {
            // By default, no node is covered, which leaves GetCoveredSiblings empty.
            return false;
        }

        public virtual IEnumerable<string> GetCustomSortCriteria(ToolboxResult result)
        {
            // Null means the provider has no custom sort criteria.
            return null;
        }

        /// <summary>
        /// Compare to results in sorting
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="domain"></param>
        public virtual int Compare(UnitOfComparison a, UnitOfComparison b, DomainOfComparison domain)
        {
            // The default comparison is textual, done by the sort helper.
            return ResultProviderSortHelper.CompareText(this, a, b, domain);
        }

        /// <summary>
        /// Prepare the sorting.
        /// <para>Result provider can do preparation work before the sorting - it is called on all results, before the sorting</para>
        /// <para>Default behavior calls Compare: compare method should can handle call with the same unit of comparision</para>
        /// </summary>
        /// <param name="a"></param>
        /// <param name="domain"></param>
        public void PrepareForCompare(UnitOfComparison a, DomainOfComparison domain)
        {   
            // Compare is called with the same unit on both sides and its result is discarded. Any
            // effect comes only from what Compare does along the way, so overrides must accept
            // identical arguments.
            this.Compare(a, a, domain);
        }

    }
}
