using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.Server.Declarations.DynamicTree;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.Endpoint;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.Parameters;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.Profiling;
using StructureMap;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.EndpointTree.Parameters;
using Toolbox.General.EndpointTree.Profiling;
using Toolbox.General.EndpointTree.Roots;
using Toolbox.General.Helper;

namespace RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects
{
    /// <summary>
    /// A registry of tasks from which individual results are produced. 
    /// It keeps track of all nodes from both, the Endpoint and the Parameter hierarchy and their dependence on each other.
    /// Each <see cref="BaseResultProducer"/> can be unique, which means that:
    /// <list type="bullet">
    /// <item>
    /// they can be registered once only and 
    /// </item>
    /// <item>
    /// individual parameters and endpoints will always be connected with the same <see cref="BaseResultProducer"/>.
    /// </item>
    /// </list>
    /// </summary>
    /// <remarks>
    /// One reason for having multiple unique <see cref="ResultProviderRegistry"/> is that we might eventually have different type of settings to choose from, so that a different <see cref="ResultProviderRegistry"/> can be used depending on the choice.
    /// </remarks>
    public class ResultProviderRegistry
    {
        /// <summary>
        /// Collection of all results producers by id.
        /// </summary>
        private readonly ConcurrentDictionary<int, ResultProvider> _allProviders = new ConcurrentDictionary<int, ResultProvider>();

        /// <summary>
        /// Root node of the endpoint tree.
        /// </summary>
        public readonly NonDataMasterRoot NonDataMasterRoot;

        /// <summary>
        /// Root node of the endpoint tree.
        /// </summary>
        public readonly DataMasterRoot DataMasterRoot;

        /// <summary>
        /// The flat list of all the <see cref="ResultProvider"/> we have.
        /// </summary>
        public IReadOnlyList<ResultProvider> Providers => _allProviders.Values.ToList();

        /// <summary>
        /// Collection of top nodes (roots).
        /// </summary>
        private readonly List<ResultProvider> _roots = new List<ResultProvider>();

        /// <summary>
        /// Collection of top nodes (roots).
        /// </summary>
        public IReadOnlyList<ResultProvider> Roots
        {
            get
            {
                // A copy is returned so that callers can enumerate it while other threads register
                // or delete providers.
                lock (_roots)
                    return _roots.ToList();
            }
        }

        /// <summary>
        /// Constructs the <see cref="ResultProviderRegistry"/> from a given <see cref="SetTreeHierarchyOptions"/>.
        /// </summary>
        /// <param name="hierarchyOptions">The tree options given..</param>
        /// <param name="container">The IOC container to use.</param>
        /// <param name="producers">The default producers to register</param>
        public ResultProviderRegistry(SetTreeHierarchyOptions hierarchyOptions, IContainer container, PredefinedResultProviderType producers)
        {
            var predefined = container.With(producers).With(hierarchyOptions).GetInstance<IPredefinedEndpointsTree>();

            // The flags can be combined, and each one registers its own tree independently.
            if (producers.HasFlag(PredefinedResultProviderType.SubstanceId))
                RegisterProviders(predefined.SubstanceIdsRoot.AllNodesInTree());

            if (producers.HasFlag(PredefinedResultProviderType.Parameters))
                RegisterProviders(predefined.ParametersRoot.AllNodesInTree());

            // Only the children of the data master root are registered, with their subtrees, so
            // the master root itself never enters the registry and its direct children become
            // roots. The other two flags pass already flattened node lists without subtree
            // registration, because registering subtrees again would hit duplicate ids and throw.
            if (producers.HasFlag(PredefinedResultProviderType.Endpoints))
                RegisterProviders(predefined.DataMasterRoot.ChildNodes, true);

            // Both roots are assigned even when no Endpoints flag was given.
            DataMasterRoot = predefined.DataMasterRoot;
            NonDataMasterRoot = predefined.NonDataMasterRoot;
        }

        /// <summary>
        /// Constructs the <see cref="ResultProviderRegistry"/> from a parent one.
        /// </summary>
        /// <param name="parent">The parent to copy from..</param>
        public ResultProviderRegistry(ResultProviderRegistry parent)
        {
            // Only nodes reachable from the new roots are registered; the parent's id dictionary
            // is never read.
            NonDataMasterRoot = new NonDataMasterRoot(parent.NonDataMasterRoot);
            RegisterProviders(NonDataMasterRoot.ChildNodes, true);

            // When the parent has no data master root, this one stays null as well.
            if (parent.DataMasterRoot != null)
            {
                DataMasterRoot = parent.DataMasterRoot.ClonePredefined();
                RegisterProviders(DataMasterRoot.ChildNodes, true);
            }
        }

        /// <summary>
        /// Registers a given collection of tasks, and possibly their child nodes.
        /// </summary>
        /// <param name="providers">The tasks to add.</param>
        /// <param name="registerSubTree">List their subtrees as well</param>
        public void RegisterProviders(IEnumerable<ResultProvider> providers, bool registerSubTree = false)
        {
            foreach (var prod in providers)
            {
                RegisterProvider(prod);

                // add child nodes, if requested
                if (registerSubTree)
                    RegisterProviders(prod.ChildNodes, true);
            }
        }

        /// <summary>
        /// Register a given task. It also keeps track of the root and category tasks.
        /// </summary>
        /// <param name="resProvider">The tasks to add.</param>
        public void RegisterProvider(ResultProvider resProvider)
        {

            // The id check runs before the roots list is touched, so a duplicate never reaches the
            // roots list. Providers registered earlier in the same call stay registered after the
            // exception.
            if (!_allProviders.TryAdd(resProvider.Id, resProvider))
                throw new ArgumentException("Duplication of TreeNode record: " + resProvider);

            // No parent => it is the root node (of the given node)
            if (resProvider.Parent != null && !(resProvider.Parent is ITreeNodeMasterRoot))
                return;

            lock (_roots)
                _roots.Add(resProvider);
        }

        /// <summary>
        /// Get the result providers to a given id.
        /// Returns null if the node doesn't exist.
        /// </summary>
        public ResultProvider GetResultProvider(int id)
        {
            // An unknown id gives null instead of an exception.
            return _allProviders.TryGetValue(id, out var provider) ? provider : null;
        }

        /// <summary>
        /// Removes the given <see cref="ResultProvider"/>s from the registry and from their parents.
        /// </summary>
        public void DeleteDynamicProducers(IEnumerable<ResultProvider> onlyThese)
        {
            foreach (var prod in onlyThese)
            {
                // A node removed from its parent keeps its descendants in the id dictionary unless
                // they are also passed in.
                if (prod.Parent == null || prod.Parent is ITreeNodeMasterRoot)
                {
                    lock (_roots)
                        _roots.Remove(prod);
                }

                if (prod.Parent != null)
                    prod.Parent.DeleteChildNode(prod);

                // An id that is not present is ignored, so deleting the same provider twice does
                // not throw.
                _allProviders.TryRemove(prod.Id, out ResultProvider _);
            }
        }

        /// <summary>
        /// Returns the registered (possibly pre-defined) <see cref="ResultProvider"/> for the given path.
        /// </summary>
        /// <param name="path">The full path starting from the root objects.</param>
        public ResultProvider ResultProducerFromPath(IReadOnlyList<string> path)
        {
            // The path must hold at least one element, because an empty path indexes past its end
            // whenever any root exists. The lock guards only the roots list, not the child
            // collections walked below it.
            lock (_roots)
                return Recurse(_roots, path, 0);
        }

        /// <summary>
        /// Navigates a collection of <see cref="ResultProvider"/> to pick up the one at the path requested.
        /// </summary>
        /// <param name="workProducers">Collection where to look.</param>
        /// <param name="fullPath">The full path starting from the root objects.</param>
        /// <param name="next">Index in the <see cref="fullPath"/> where to check next.</param>
        private static ResultProvider Recurse(
            IEnumerable<ResultProvider> workProducers, 
            IReadOnlyList<string> fullPath,
            int next)
        {
            // Captions are matched case-insensitively, and the first match wins. For example, path
            // ["A","b"] finds root "a" and then its child "B".
            var node = workProducers.FirstOrDefault(x => x.Caption.Equals(fullPath[next], StringComparison.InvariantCultureIgnoreCase));
            if (node == null)
                return null;

            if (next == fullPath.Count - 1)
                return node;

            return Recurse(node.ChildNodes, fullPath, next + 1);
        }
        
        /// <summary>
        /// Gets all <see cref="ProfileResultProvider"/> that can be finished without the need of Metabolism.
        /// </summary>
        public IReadOnlyList<ProfileResultProvider> GetPlainProfilers()
        {
            var list = new List<ProfileResultProvider>();
            ResultProvider profilerRootProvider;

            // Only the first root implementing ITreeNodeProfile is searched; any further profile
            // roots are ignored.
            lock (_roots)
                profilerRootProvider = _roots.FirstOrDefault(r => r is ITreeNodeProfile);

            if (profilerRootProvider == null)
                return list;

            var profilers = profilerRootProvider.AllChildNodes()
                .OfType<ProfileResultProvider>()
                .ToList();
            
            // Metabolism-aware profilers are left out here; GetMetaboProfProviders returns them
            // instead.
            profilers = profilers.Where(n => !(n is ProfilerWithMetabolismResultProvider)).ToList();
            list.AddRange(profilers);
            return list;
        }

        /// <summary>
        /// Gets all <see cref="MetabolismResultProvider"/> that only require metabolism results and original substance.
        /// </summary>
        public IReadOnlyList<MetabolismResultProvider> GetPlainMetaboProviders()
        {
            var list = new List<MetabolismResultProvider>();
            ResultProvider profilerRootProvider;

            lock (_roots)
                profilerRootProvider = _roots.FirstOrDefault(r => r is ITreeNodeProfile);

            if (profilerRootProvider == null)
                return list;

            var metabolism = profilerRootProvider.AllChildNodes();
            list.AddRange(metabolism.OfType<MetabolismResultProvider>());
            return list;
        }

        /// <summary>
        /// Gets <see cref="ProfilerWithMetabolismResultProvider"/> that are aware of targets (metabolites).
        /// </summary>
        public IReadOnlyList<ProfilerWithMetabolismResultProvider> GetMetaboProfProviders()
        {
            var list = new List<ProfilerWithMetabolismResultProvider>();
            ResultProvider profilerRootProvider;

            lock (_roots)
                profilerRootProvider = _roots.FirstOrDefault(r => r is ITreeNodeProfile);

            if (profilerRootProvider == null)
                return list;

            var metaboProfilers = profilerRootProvider.AllChildNodes();
            list.AddRange(metaboProfilers.OfType<ProfilerWithMetabolismResultProvider>());
            return list;
        }

        /// <summary>
        /// Gets all <see cref="CalculatorResultProvider"/> that can be finished without the need of Metabolism.
        /// </summary>
        public IReadOnlyList<CalculatorResultProvider> GetParameterProviders()
        {
            var list = new List<CalculatorResultProvider>();
            ResultProvider parametersRootProvider;

            lock (_roots)
                parametersRootProvider = _roots.FirstOrDefault(r => r is ITreeNodeParameter);

            if (parametersRootProvider == null)
                return list;

            var parameters = parametersRootProvider.AllChildNodes().Where(n => n is CalculatorResultProvider);

            list.AddRange(parameters.OfType<CalculatorResultProvider>());
            return list;
        }


        /// <summary>
        /// Returns all <see cref="ITreeNodeEndpoint"/> meeting the criteria.
        /// </summary>
        public IReadOnlyList<DataResultProducer> GetDataProviders(bool onlyRigid, bool onlyLeaf, bool onlyWithData)
        {
            var list = new List<DataResultProducer>();
            IEnumerable<ResultProvider> rootDataProviders;

            lock (_roots)
            {
                // The endpoint roots are copied under the lock and then walked outside it, so
                // registration on other threads is not blocked during the traversal. Unlike the
                // profile and parameter lookups, every matching root is walked here.
                rootDataProviders = _roots
                    .Where(r => r is ITreeNodeEndpoint)
                    .ToList();
            }
                

            foreach (var rootProvider in rootDataProviders)
            {
                var subTreeDataProviders = rootProvider.AllChildNodes().ToList();

                if (onlyRigid)
                {
                    subTreeDataProviders = subTreeDataProviders.Where(n => n is ITreeNodePredefinedEndpoint).ToList();
                    
                    // Under onlyRigid, a leaf is a predefined node with no predefined children. A
                    // predefined node whose children are all dynamic is still returned as a leaf.
                    if (onlyLeaf)
                        subTreeDataProviders = subTreeDataProviders.Where(n => !n.ChildNodes.Any(c => c is ITreeNodePredefinedEndpoint)).ToList();
                }
                else
                {
                    // Without onlyRigid, a node counts as a leaf only if it has no children of any
                    // kind.
                    if (onlyLeaf)
                        subTreeDataProviders = subTreeDataProviders.Where(n => n.ChildNodesCount == 0).ToList();
                }

                var dataProviders = subTreeDataProviders.OfType<DataResultProducer>().ToList();
                // The HasData filter is applied only after the type filter, so only
                // DataResultProducer instances are checked for data.
                if (onlyWithData)
                    dataProviders = dataProviders.Where(d => d.HasData).ToList();
                
                list.AddRange(dataProviders);
            }

            return list;
        }

        /// <summary>
        /// Removes all producers from cache.
        /// </summary>
        public void Clear()
        {
            // Only the registry's collections are emptied; DataMasterRoot and NonDataMasterRoot
            // still hold their nodes.
            _allProviders.Clear();
            lock (_roots)
                _roots.Clear();
        }

        /// <summary>
        /// Returns nodes that support target awareness.
        /// </summary>
        public IEnumerable<ResultProvider> GetTargetAwareNodes()
        {
            // A node is target aware when its calculator or profiler Guid matches one of the
            // similarity Guids. Plain and metabolism profilers are both compared against the
            // profiler Guid.
            var paramCpsa = GetParameterProviders()
                .Where(p => p.CalculatorInfo.Guid.Equals(SimilarityHelper.SimilarityCalcGuid));

            var profilCpsa = GetPlainProfilers()
                .Where(p => p.Profiler.Guid.Equals(SimilarityHelper.SimilarityProfGuid));

            var metCpsa = GetMetaboProfProviders()
                .Where(p => p.Profiler.Guid.Equals(SimilarityHelper.SimilarityProfGuid));

            // The result lists parameters first, then plain profilers, then metabolism profilers.
            var result = new List<ResultProvider>();
            result.AddRange(paramCpsa);
            result.AddRange(profilCpsa);
            result.AddRange(metCpsa);

            return result;
        }
    }
}
