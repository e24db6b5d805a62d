/*
 * Holds an ordered set of chemical structures along with what is computed for them: information
 * items, applied actions, quantities, custom row headers, experimental data, predictions and a
 * registry of result-provider tree nodes. Lists form a parent/child tree. A child builds its own
 * data container from its parent's, inherits the target endpoint, hidden nodes and orphan status,
 * and shares the parent's prediction container object, so a prediction added through any list is
 * seen by every list sharing it. Loading data or predictions sends (structure, designation, data)
 * triples through DynamicTreeBuilder, which creates or updates DataResultProducer nodes.
 * UpdateNodeStatistics then aggregates those nodes bottom-up, and UpdateStatistics turns the
 * totals into list statistics. Most mutating methods report their changes to an optional
 * ActionChanges collector, and ToTransportList serializes the list and its sublists into a
 * ChemicalListRef.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.ListCreateOptions;
using RENDALOR.Toolbox.CS.Declarations.Reporting.InfoItems;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Predictions;
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.DynamicTree;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using RENDALOR.Toolbox.Server.Declarations.Interfaces;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.Endpoint;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.Parameters;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.Profiling;
using RENDALOR.Toolbox.Server.Declarations.Results;
using RENDALOR.Toolbox.Server.Declarations.Results.Changes;
using RENDALOR.Toolbox.Server.Declarations.Results.Changes.Buckets;
using RENDALOR.Toolbox.Server.Declarations.Results.Changes.List;
using RENDALOR.Toolbox.Server.Declarations.Results.Changes.TreeNodes;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects.ResultBuckets;
using RENDALOR.Toolbox.Server.Declarations.Tools;
using Toolbox.Declarations;
using Toolbox.Docking.Api.Control;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.EndpointTree.Parameters;
using Toolbox.General.EndpointTree.SubstanceId;
using Toolbox.General.ExtraAction;
using Toolbox.General.Metadata;
using Toolbox.General.Reporting;
using Toolbox.General.Substance;

namespace RENDALOR.Toolbox.Server.Declarations.ChemList
{
    public class StructureList : AbstractListContainer, IServerStructureList
    {
        /// <summary>
        /// The order of this list defines row indexes, which headers, MoveChemical and IndexOf rely
        /// on. _structSet holds the same members for constant-time membership tests. The
        /// constructor, AddChemicals and Clear keep the two in step; MoveChemical only reorders, so
        /// it leaves the set alone.
        /// </summary>
        private readonly List<IStructure> _structures = new List<IStructure>();
        private readonly HashSet<IStructure> _structSet = new HashSet<IStructure>();

        /// <summary>
        /// Must be true before FillRefList transfers help bits, or that step throws.
        /// </summary>
        public bool HelpersChecked;

        /// <summary>
        /// Keyed by ActionId. GetAppliedActions sorts by this key, so id order is the order in
        /// which actions are reported. A concurrent dictionary lets actions be added and removed
        /// without an outer lock.
        /// </summary>
        private readonly ConcurrentDictionary<long, IToolboxAction> _appliedActions = new ConcurrentDictionary<long, IToolboxAction>();
        /// <summary>
        /// Only this list's own items, not the parents'. Every access in this class locks the list
        /// object itself.
        /// </summary>
        private readonly List<IInformationItem> _infoItems = new List<IInformationItem>();
        private bool _isPersistOrphan;

        /// <summary>
        /// Static keys, shared by all lists, for raw predictions and raw database data in the data
        /// containers. They are never registered in a list's TreeNodeRegistry, which is why
        /// IsSystemResultProvider lets AddResultsBucket and RemoveResultsBucket skip the
        /// registration check for them.
        /// </summary>
        private static readonly ResultProvider RawPredictionProvider = new DataAccessProvider("DataFromPrediction");
        
        private static readonly ResultProvider RawDataProvider = new DataAccessProvider("DataFromDB");

        /// <summary>
        /// Shared empty results that GetData and GetDistributedData return when no
        /// DataResultProducer is given, so callers never receive null.
        /// </summary>
        private static readonly IEnumerable<Tuple<IStructure, IReadOnlyList<IDataWithId>>> NoData =
                new List<Tuple<IStructure, IReadOnlyList<IDataWithId>>>();
        private static readonly IEnumerable<Tuple<IStructure, IDesignation, IReadOnlyList<IDataWithId>>> NoDistributedData =
                new List<Tuple<IStructure, IDesignation, IReadOnlyList<IDataWithId>>>();


        // WARNING: The root (first) elements must be DataResultProducer type!
        public readonly PredefinedResultProviderType CreateProviderType;

        /// <summary>
        /// Holds non-prediction results keyed by provider. A child list builds its own container
        /// from its parent's, while _predictionDataContainer is the parent's very object.
        /// GetPredictionHolderList relies on that to find the owner by reference comparison.
        /// </summary>
        private readonly DataContainer _dataContainer;
        private readonly DataContainer _predictionDataContainer;

        private IStructure _targetStructure;
        /// <summary>
        /// Optional per-chemical quantity; only members of the list may be keys (see SetQuantity).
        /// </summary>
        private readonly Dictionary<IStructure, IScalarData> _chemicalQuantities;

        public readonly SetTreeHierarchyOptions DynamicTreeSettings;

        public StructureList(GeneralChemicalGroup createOptions, Document document, AbstractListContainer parentList,
            IEnumerable<IStructure> structures, IDomainTask task,
            IReadOnlyCollection<string> explicitHeaders = null)
                : base(createOptions, document, parentList)
        {
            // A null sequence leaves the list empty and skips all header handling, so
            // explicitHeaders are ignored in that case.
            if (structures != null)
            {
                // Materialized once so the sequence is not enumerated several times below.
                var enumerable = structures as IStructure[] ?? structures.ToArray();

                if (enumerable.Any())
                {
                    _structures.AddRange(enumerable);
                    _structSet.UnionWith(enumerable);

                    // The members info item is added only for a non-empty list. The category
                    // purity item needs chemicals with mixture components, and the target purity
                    // item applies only when the list has exactly one chemical and that chemical
                    // has components.
                    AddInformationItem(new CategoryMembersInfoItem(false));
                }

                if (MixtureTools.HaveComponents(enumerable))
                    AddInformationItem(new CategoryPurityInfoItem(false));
                
                if (enumerable.Length == 1 && MixtureTools.HasComponents(enumerable.First()))
                    AddInformationItem(new TargetPurityInfoItem(false));

                if (explicitHeaders != null)
                {
                    // Headers are positional, with header i labeling chemical i, so the counts
                    // must agree or construction fails. Explicit headers take precedence over
                    // inherited ones.
                    if (explicitHeaders.Count() != _structures.Count)
                        throw new ArgumentException("Different cont of chemicals and headers!");
                    _customChemHeaders = new List<string>(explicitHeaders);
                }
                else
                {
                    // inherit custom chemical headers
                    var parentStrucList = parentList as StructureList;
                    if (parentStrucList != null && parentStrucList.CustomChemHeaders != null)
                    {
                        List<string> makePossible = new List<string>();
                        foreach (IStructure chemH in enumerable)
                        {
                            // Each header is looked up at the chemical's position in the parent.
                            // Example: a parent [A,B,C] with headers [h1,h2,h3] and a child [C,A]
                            // gives [h3,h1].
                            int parentIndex = parentStrucList.ToList().IndexOf(chemH);
                            if (parentIndex >= 0)
                                makePossible.Add(parentStrucList.CustomChemHeaders[parentIndex]);
                        }
                        // If even one chemical is missing from the parent, no headers are
                        // inherited and CustomChemHeaders stays null rather than being filled in
                        // part.
                        if (makePossible.Count == enumerable.Length)
                            _customChemHeaders = makePossible;
                    }
                }
            }

            // The required producers decide which predefined root nodes the registry creates for a
            // root list, and which node flags FillRefList sends.
            CreateProviderType = createOptions.RequiredProducers;
            HelpBits = new List<IHelpBit>();
            _chemicalQuantities = new Dictionary<IStructure, IScalarData>();
            var slParent = parentList as StructureList;
            if (slParent != null)
            {
                // Orphan status only flows downward. A child of an orphan becomes an orphan, while
                // a non-orphan parent leaves the default of false.
                if (slParent.IsOrphan)
                    IsOrphan = true;

                TargetEndpoint = slParent.TargetEndpoint;
                KeepTargetEndpointTaxonomy = slParent.KeepTargetEndpointTaxonomy;
                // Predictions are shared by reference: a bucket added through any list that shares
                // this container affects all of them.
                _predictionDataContainer = slParent._predictionDataContainer;
                DynamicTreeSettings = slParent.DynamicTreeSettings;

                _dataContainer = new DataContainer(slParent._dataContainer);
                TreeNodeRegistry = new ResultProviderRegistry(slParent.TreeNodeRegistry);
                // Runs after TreeNodeRegistry is set, because it resolves the parent's hidden
                // nodes by path in this list's registry.
                InheritHiddenNodes();
            }
            else
            {
                // Without a StructureList parent, task must be non-null, because the tree settings
                // and the registry are created from its options and container.
                DynamicTreeSettings = new SetTreeHierarchyOptions(task.Options.DynamicHierarchyOptions);

                TreeNodeRegistry = new ResultProviderRegistry(DynamicTreeSettings, task.Container, CreateProviderType);
                _dataContainer = new DataContainer();
                _predictionDataContainer = new DataContainer();
            }

            // TotalStatistics is still null here, so the data totals start at zero; only the
            // chemical count and the prediction count can be non-zero.
            UpdateStatistics(null, task);
        }


        // roots nodes of the list tree all must be DataResultProducer instances
        public IServerStructureList ParentStructureList
        {
            get
            {
                return ParentList as IServerStructureList;
            }
        }

        public IReadOnlyList<IServerStructureList> SubLists
        {
            get
            {
                return ChildLists;
            }
        }

        public IServerStructureList RootList
        {
            get
            {
                // Follows ParentStructureList links until it reaches a list with no
                // StructureList-compatible parent; a list without a parent is its own root.
                IServerStructureList root = this;
                while (root.ParentStructureList != null)
                    root = root.ParentStructureList;

                return root;
            }
        }

        public void AddApplyAction(IToolboxAction action)
        {
            // Only finished actions may be recorded. Actions that neither persist nor use data are
            // then dropped silently. TryAdd also ignores a second action with an ActionId already
            // stored, so the first one is kept.
            if (!action.Finished)
                throw new InvalidOperationException(
                    "Not finished actions is added in ApplyActionList: " + action);

            if (!(action is IPersistAction) && !action.UseData)
                return;

            _appliedActions.TryAdd(action.ActionId, action);
        }

        public void RemoveApplyAction(IToolboxAction action)
        {
            IToolboxAction dummy;
            // Removing an id that is not stored does nothing.
            _appliedActions.TryRemove(action.ActionId, out dummy);
        }

        public List<IToolboxAction> GetAppliedActions()
        {
            // Returns a snapshot sorted by ActionId, so later changes to the dictionary do not
            // affect the returned list.
            var enumerable = _appliedActions.OrderBy(kvp => kvp.Key).Select(kvp => kvp.Value);
            return enumerable.ToList();
        }

        public IServerStructureList GetInfoItemCreteList(IInformationItem infoItem)
        {
            // The search starts from the root rather than from this list, so the owning list can
            // be an ancestor or a list in another branch.
            var tree = RootList;
            return GetInfoItemCreteListFromSubTree(tree, infoItem);
        }
        private static IServerStructureList GetInfoItemCreteListFromSubTree(IServerStructureList subTreeRoot, IInformationItem infoItem)
        {
            // Depth-first, in pre-order: a list's own unfiltered items are compared by Id before
            // its sublists are searched, and the first list holding the item wins. Returns null
            // when no list holds it.
            var items = subTreeRoot.GetInformationItems(false, false);
            if (items.Any(a => a.Id.Equals(infoItem.Id)))
                return subTreeRoot;

            foreach (var childList in subTreeRoot.SubLists)
            {
                var retVal = GetInfoItemCreteListFromSubTree(childList, infoItem);
                if (retVal != null)
                    return retVal;
            }
            return null;
        }

        // WARNING: For info item collecting, the ASAP initialized source tree and shallow copy of the list is a much better solution!
        public IReadOnlyList<IInformationItem> GetInformationItems(bool fromParenLists, bool filterItems = true)
        {
            var retVal = new List<IInformationItem>();
            // Ancestor items are gathered first, so in the combined list parent items come before
            // this list's own items. The ancestor call has already filtered its part, and the
            // union is filtered again below.
            if (fromParenLists && ParentStructureList != null)
                retVal.AddRange(ParentStructureList.GetInformationItems(true, filterItems));
            lock (_infoItems)
                retVal.AddRange(_infoItems);

            //--> filtering called recursively. Filtering at the end, with recursion is required
            List<IInformationItem> retValFiltered;
            // retValFiltered collects the items to drop, and every OasisInfoItem is dropped. For
            // Discard items, the first one met of each runtime type is kept and every other item
            // of that type is queued for removal. Later items of the same type are skipped because
            // they are already queued.
            if (filterItems)
            {
                retValFiltered = new List<IInformationItem>();
                retValFiltered.AddRange(retVal.Where(i => i is OasisInfoItem));
                foreach (var item in retVal.Where(i => i.Aggregation == InformationAggregation.Discard))
                {
                    if (retValFiltered.Contains(item))
                        continue;
                    retValFiltered.AddRange(retVal.Where(i => i != item && i.GetType()==item.GetType()));
                }
                // take the last
                foreach (var item in retVal.Where(i => i.Aggregation == InformationAggregation.TakeLast).Reverse())
                {
                    // The TakeLast loop runs in reverse, so for each type the last item survives,
                    // which is the most local one because parent items come first. Example: [T1,
                    // T2, T3] of one type leaves only T3.
                    if (retValFiltered.Contains(item))
                        continue;
                    retValFiltered.AddRange(retVal.Where(i => i != item && i.GetType()==item.GetType()));
                }
                // Items equal under Equals are collapsed: the first one met stays, and every other
                // equal item is queued for removal.
                foreach (var item in retVal.Where(i => i.Aggregation == InformationAggregation.TakeHighestVersion))
                {
                    if (retValFiltered.Contains(item))
                        continue;
                    retValFiltered.AddRange(retVal.Where(i => i != item && i.Equals(item)));
                }
                
                foreach (var removeme in retValFiltered)
                    retVal.Remove(removeme);
            }

            return retVal;
        }

        public void SetDataInfoItem(EndpointDataVariationInfoItem dataInfoItem)
        {
            // The whole replacement runs under one lock. AddInformationItem takes the same lock
            // again, which works because Monitor locks are re-entrant on the same thread. Passing
            // null only removes the current data info item.
            lock (_infoItems)
            {
                _infoItems.RemoveAll(x => x is EndpointDataVariationInfoItem);
                if (dataInfoItem != null)
                    AddInformationItem(dataInfoItem);
            }
        }

        public bool AddInformationItem(IInformationItem infoItem, bool skipIfAdded=false)
        {
            // Duplicates are checked against the filtered items of this list and all its
            // ancestors, so with skipIfAdded an item a parent already holds is not added again.
            // Without skipIfAdded the item is always appended and true is returned.
            var current = GetInformationItems(true);
            if (skipIfAdded && current.Any(ii => ii.Equals(infoItem)))
                return false;

            lock (_infoItems)
                _infoItems.Add(infoItem);
            return true;
        }

        public IInformationItem GetOrAddInformationItem(IInformationItem infoItem)
        {
            IInformationItem retVal = null;
            // Returns the item from this list or an ancestor that equals infoItem. Otherwise it
            // stores infoItem on this list and returns it, so callers can keep using the instance
            // that is actually held.
            var current = GetInformationItems(true);
            foreach (var ii in current)
            {
                if (!ii.Equals(infoItem))
                    continue;
                retVal = ii;
                break;
            }

            if (retVal == null)
            {
                retVal = infoItem;
                AddInformationItem(retVal);
            }
            return retVal;
        }

        public void RemoveInformationItem(IInformationItem infoItem)
        {
            lock (_infoItems)
                _infoItems.Remove(infoItem);
        }
        private void RemoveInformationItems(IEnumerable<IInformationItem> infoItems)
        {
            lock (_infoItems)
                foreach (var forDel in infoItems.ToList())
                    _infoItems.Remove(forDel);
        }

        public void UpdateInformationItems(IEnumerable<IInformationItem> itemsToUpdate)
        {
            // Only this list's own items are searched, by Id. A missing Id throws after the
            // earlier items in the sequence have already been updated, because UpdateFrom changes
            // the stored objects in place.
            lock (_infoItems)
                foreach (var updateItm in itemsToUpdate)
                {
                    var oldItm = _infoItems.FirstOrDefault(x => x.Id.Equals(updateItm.Id));
                    if (oldItm == null)
                        throw new ArgumentException(
                            $"Information item for update not found (Caption={updateItm.Caption}; Id={updateItm.Id})");
                    oldItm.UpdateFrom(updateItm);
                }
        }


        /// <summary>
        /// Setting true repeatedly, or false while already false, is allowed. Unlike IsOrphan, this
        /// flag is not passed on to sublists.
        /// </summary>
        public bool IsPersistOrphan
        {
            get
            {
                return _isPersistOrphan;
            }

            set
            {
                if (_isPersistOrphan && !value) // Changing from true to false is prohibited
                    throw new InvalidOperationException(
                        "An PersistOrphan list cannot change status.");
                _isPersistOrphan = value;
            }
        }

        private bool _isOrphan;

        public bool IsOrphan
        {
            get
            {
                return _isOrphan;
            }

            set
            {
                if (_isOrphan && !value) // Changing from true to false is prohibited
                    throw new InvalidOperationException(
                        "An Orphan list cannot change orphan status.");
                // The value is also set on every sublist, which in turn sets it on its own
                // sublists, so a whole subtree changes at once. The foreach casts each child to
                // StructureList.
                _isOrphan = value;
                // recursively set childs too
                foreach (StructureList child in ChildLists)
                    child.IsOrphan = value;
            }
        }

        public IStructure GetStructureById(Guid id)
        {
            // These lookups scan the ordered list linearly. A null result here, or -1 from the
            // index methods, means the id or structure is not a member.
            return _structures.FirstOrDefault(s => s.UniqueId == id);
        }

        public int GetIndexById(Guid id)
        {
            return _structures.FindIndex(c => c.UniqueId == id);
        }

        public int GetIndexByStruc(IStructure struc)
        {
            return _structures.IndexOf(struc);
        }

        public bool ContainsChemical(IStructure chem)
        {
            // Uses the hash set, so this is the fast membership test; the index methods scan the
            // list.
            return _structSet.Contains(chem);
        }

        public void SetTargetEndpoint(DesignationOrdered newTarget, bool keepTaxonomy)
        {
            // Any previously resolved TargetEndpointNode is reset. The taxonomy flag is kept only
            // when a target is actually set.
            TargetEndpoint = newTarget;
            TargetEndpointNode = null;
            KeepTargetEndpointTaxonomy = TargetEndpoint != null && keepTaxonomy;
        }

        public DesignationOrdered TargetEndpoint { get; private set; }

        public bool KeepTargetEndpointTaxonomy { get; private set; }

        public DataResultProducer TargetEndpointNode { get; set; }  // None chemical related target in the tree

        #region TreeNodeRegistry specific

        public InformationSources AppliedInformationSources { get; set; }

        private ResultProviderRegistry TreeNodeRegistry { get; }

        public bool ContainsAnyResults(ResultProvider provider)
        {
            // DataResultProducer nodes hold their data themselves; any other provider is looked up
            // in this list's data container.
            var pdp = provider as DataResultProducer;
            if (pdp != null)
                return pdp.HasData;
            return _dataContainer.HasAnyResult(provider);
        }

        #endregion TreeNodeRegistry specific

        #region HelpBits

        public List<IHelpBit> HelpBits { get; }

        #endregion HelpBits


        #region IChemicalTarget implementation

        public IStructure TargetChemical
        {
            get
            {
                return _targetStructure;
            }
        }

        // WARNING: The target chemical exists in _structures otherwise null. The non target chemicals can have results, but target not!
        // WARNING: The target can overridden for non chemical context for example QSAR model evaluation etc...
        public void SetTargetChemical(IStructure newTargetChemical, ActionChanges changes = null)
        {
            // The comparison is by reference. Setting the same target again does nothing: no info
            // item is re-added and no results are cleared.
            if (_targetStructure == newTargetChemical) return; // no change

            var attachedList = ParentList as StructureList;

            // Unless the list type allows its own target, a list whose parent has a target must
            // use that same target.
            if (!ChemListTypeHelper.CanSetDifferentTarget(ListType) && attachedList?.TargetChemical != null)
            {
                if (attachedList.TargetChemical != newTargetChemical)
                    throw new InvalidOperationException("Target chemical is different than parent's list target!?\n" +
                        $"Parent list: {attachedList}; Parent target chemical: {attachedList.TargetChemical}\n" +
                        $"This list: {this}; This target chemical: {newTargetChemical}");
            }

            // This check runs before the membership check, so a list with sublists rejects any
            // change, including a change to null.
            if (ChildLists.Count > 0)
                throw new InvalidOperationException("Cannot change target chemical!");
            // null is allowed and clears the target; a non-null target must be a member of the
            // list.
            if (newTargetChemical != null && !_structSet.Contains(newTargetChemical))
                throw new ArgumentException("New defined target chemical not belongs to list: " + newTargetChemical);

            _targetStructure = newTargetChemical;

            if (_targetStructure != null)
            {
                // A TargetInformationInfoItem is appended on every effective change; earlier
                // target items are not removed here.
                AddInformationItem(new TargetInformationInfoItem(new ChemicalRef(_targetStructure.SubstanceType, _targetStructure.UniqueId), false));
            }

            // The target purity item exists only while the target has mixture components. It is
            // looked up or added so that it appears only once; otherwise it is removed from this
            // list's own items.
            if (_targetStructure != null && MixtureTools.HasComponents(_targetStructure))
                GetOrAddInformationItem(new TargetPurityInfoItem(false));
            else
                RemoveInformationItems(GetInformationItems(false, true).Where(x => x is TargetPurityInfoItem));
            
            // Target-aware results are cleared only when this target differs from the parent's.
            // For a list without a StructureList parent the parent target reads as null, so
            // setting a non-null target clears them and clearing the target does not.
            if (attachedList?.TargetChemical != _targetStructure)
            {
                ClearResultsForTargetAwareProducers(changes);
            }
        }

        private void ClearResultsForTargetAwareProducers(ActionChanges changes)
        {
            // Only this list's container is cleared; sublists are not touched.
            IEnumerable<ResultProvider> fromNodes = TreeNodeRegistry.GetTargetAwareNodes();
            ClearResultsFromProducersWithoutChildLists(fromNodes, changes);
        }

        #endregion IChemicalTarget implementation

        #region IChemicalProvider implementation

        public void AddChemicals(IEnumerable<IStructure> chemicals, string defHeader)
        {
            // oldC is taken before appending, so the header numbering continues after the existing
            // rows.
            var oldC = _structures.Count;
            var newC = chemicals.ToList();
            _structures.AddRange(newC);
            _structSet.UnionWith(newC);

            // Headers are kept only if they already exist or a default header text is given.
            // Example: 3 chemicals without headers plus 2 new ones with defHeader "x" give
            // "1","2","3","4 x","5 x". With existing headers and no defHeader, the new ones become
            // "4" and "5".
            if (_customChemHeaders != null || !string.IsNullOrWhiteSpace(defHeader))
            {
                if (_customChemHeaders == null) // create from default
                {
                    _customChemHeaders = new List<string>(_structures.Count);
                    for (int i = 0; i < oldC; i++)
                        _customChemHeaders.Add(DefaultChemHeader(i));
                }
                for (int i = 0; i < newC.Count; i++)
                    _customChemHeaders.Add(DefaultChemHeader(oldC + i, defHeader));
            }
        }

        public static string DefaultChemHeader(int i, string description = null)
        {
            // The header is the one-based position, optionally followed by a space and the
            // description; DefaultChemHeader(0, "a") returns "1 a".
            string retval = (i + 1).ToString();
            if (!string.IsNullOrWhiteSpace(description))
                retval += " " + description;
            return retval;
        }

        #endregion IChemicalProvider implementation

        #region IChemicalQuantity implementation

        public IReadOnlyDictionary<IStructure, IScalarData> ChemicalQuantities
        {
            get
            {
                return _chemicalQuantities;
            }
        }

        public void SetQuantity(IStructure chemical, IScalarData quantity)
        {
            // Only members may get a quantity. A null quantity is stored as a value, not removed.
            if (!_structSet.Contains(chemical))
                throw new Exception("Trying to set quantity for a chemical which is not a member of current list");
            if (!_chemicalQuantities.Keys.Contains(chemical))
                _chemicalQuantities.Add(chemical, null);
            _chemicalQuantities[chemical] = quantity;
        }

        public void SetQuantities(IReadOnlyDictionary<IStructure, IScalarData> chemicalQuantities)
        {
            // Quantities are applied one by one, so a non-member key throws after the earlier keys
            // have already been stored.
            foreach (var chemical in chemicalQuantities.Keys)
                SetQuantity(chemical, chemicalQuantities[chemical]);
        }

        #endregion IChemicalQuantity implementation

        #region IDataTree implementation

        private static bool IsSystemResultProvider(ResultProvider provider)
        {
            return provider == RawPredictionProvider || provider == RawDataProvider;
        }

        private void ClearDistributedDynamicData()
        {
            // Clears the distributed data of each DataResultProducer found in DataMasterRoot's
            // tree; the nodes themselves stay registered.
            List<ResultProvider> dataNodes = DataMasterRoot.AllNodesInTree();
            foreach (ResultProvider dtn in dataNodes)
            {
                var childDataNode = dtn as DataResultProducer;
                if (childDataNode != null)
                {
                    childDataNode.ClearData();
                }
            }
        }

        public bool GetResults<T>(ResultProvider resultProvider, IStructure structure, out List<T> results)
        {
            // DataResultProducer nodes keep their own data and are never keys in the container, so
            // asking the container about one is rejected.
            if (resultProvider as DataResultProducer != null)
                throw new InvalidOperationException("DataResultProducer contains data by itself.");
            return _dataContainer.GetResults(resultProvider, structure, out results);
        }

        public HashSet<IStructure> GetChemicalsWithResults(ResultProvider resultProvider)
        {
            var dataResultProducer = resultProvider as DataResultProducer;
            if (dataResultProducer != null)
            {
                var pd = dataResultProducer.GetChemicalsWithData(false);
                return new HashSet<IStructure>(pd);
            }
            else
            {
                var hs = new HashSet<IStructure>();
                _dataContainer.GetChemicalsWithResults(resultProvider, hs);
                var myStrucs = new HashSet<IStructure>(this);
                // The result is narrowed to the members of this list.
                hs.RemoveWhere(c => !myStrucs.Contains(c));
                return hs;
            }
        }

        public IEnumerable<Tuple<IStructure, IPositionalData>> GetPredictionsForMyChemicals()
        {
            // The prediction container may be shared with other lists, so only tuples whose
            // structure is a member are yielded. This is a lazy iterator: it reads the container
            // each time it is enumerated.
            var myStrucs = new HashSet<IStructure>(this);
            IEnumerable<IResultsBucket<IPositionalData>> allBuckets = _predictionDataContainer.GetBuckets<IPositionalData>(RawPredictionProvider);
            foreach (var bucket in allBuckets)
            {
                foreach (var chemPred in bucket)
                {
                    if (myStrucs.Contains(chemPred.Item1))
                        yield return chemPred;
                }
            }
        }

        public IDataWithId GetPredictionById(int predictionId)
        {
            var preds = GetPredictionsForMyChemicals();
            // Returns the first prediction of a member chemical with this Id, or null.
            return preds.Select(cp => cp.Item2).FirstOrDefault(dataResult => dataResult.Id == predictionId);
        }
        #endregion IDataTree implementation
        #region IResultStore implementation

        #region Prediction - typesafe

        public HashSet<DataResultProducer> AddPredictionBucket(IResultsBucket<IPositionalData> bucket, IDomainTask task, ActionChanges changesCollector,
            bool addTaxonomy = true, bool updateTree = true)
        {
            // The bucket remembers the list that added it. RemovePredictions later adds filtered
            // remainders back through that list, and GetPredictionProducingList reports it.
            bucket.AddedInList = this;
            
            if (addTaxonomy)
                PositionalDataHelper.AugmentDataWithTaxonomy(task, bucket.GetAllResults());

            // The bucket is stored once, under the system prediction key, in the shared container.
            // The change recorded below is therefore attached to the holder list that owns the
            // container, not to this list.
            _predictionDataContainer.AddResultsBucket(RawPredictionProvider, bucket);

            var retVal = new HashSet<DataResultProducer>();
            if (updateTree)
            {
                // Every list under the prediction holder rebuilds its dynamic tree from the new
                // predictions, but only this list's new and updated producers are returned.
                var sharedPredictionsRootLists = GetListsSharingPredictions();
                foreach (var sharedList in sharedPredictionsRootLists)
                {
                    var tb = new DynamicTreeBuilder(task, sharedList, changesCollector, false);
                    var pres = bucket.Select(b => new Tuple<IStructure, IDesignation, IDataWithId>(b.Item1, b.Item2, b.Item2));
                    tb.BuildProducers(task, pres, null);
                    tb.FinalizeNodeBuild(task); // confidence annotate

                    if (sharedList == this)
                    {
                        retVal.UnionWith(tb.NewCreatedProducers);
                        retVal.UnionWith(tb.UpdatedProducers);
                    }
                }
            }
            // incorporate into self predictions
            changesCollector?.AddChange(GetPredictionHolderList(),
                new PredictionsBucketAddChange(bucket));

            return retVal;
        }

        public void RemovePredictionBucket(IResultsBucket<IPositionalData> delBucket, ActionChanges changes)
        {
            // Unlike most methods here, this one requires a non-null changes. The change is
            // attached to the holder list that owns the shared container.
            _predictionDataContainer.RemoveResultsBucket(RawPredictionProvider, delBucket);
            changes.AddChange(GetPredictionHolderList(), new PredictionsBucketRemoveChange(delBucket));
        }

        public IEnumerable<IPositionalData> RemovePredictions(Guid? producer, IDomainTask task, ActionChanges changes,
            IEnumerable<IStructure> onlyForStructures = null,
            IEnumerable<int> removeOnlyIds = null)
        {
            var retVal = new List<IPositionalData>();
            var all = _predictionDataContainer.GetBuckets<IPositionalData>(RawPredictionProvider);
            IEnumerable<IResultsBucket<IPositionalData>> found;
            // A producer id narrows the buckets to those that producer created; null means every
            // prediction bucket.
            if (producer != null)
                found = all.Where(pb => pb.ProducerId == producer.Value).ToList();
            else
                found = all;

            // When both filters are null, whole buckets are removed. Otherwise each bucket is
            // still removed entirely, and what should stay is added back as a reduced bucket.
            var onlyForStrucsH = onlyForStructures == null ? null : new HashSet<IStructure>(onlyForStructures);
            var onlyPredictionIds = removeOnlyIds == null ? null : new HashSet<int>(removeOnlyIds);

            foreach (IResultsBucket<IPositionalData> remBucket in found)
            {
                RemovePredictionBucket(remBucket, changes);

                if (onlyForStrucsH == null && onlyPredictionIds == null)
                {
                    // all removed
                    continue;
                }
                // 1) for just some strucutres was selected
                // and
                // 2) keep remaining from bucket
                var reducedBucket = remBucket.FilterBuckets(
                    (s, v) =>
                    {
                        var x = new List<IPositionalData>();

                        // What is kept for structure s: with only ids, the data whose Id is not
                        // listed; with only structures, all data of structures outside the set.
                        // With both filters, the id test alone decides and the structure set is
                        // not consulted.
                        if (onlyForStrucsH == null)
                        {
                            x.AddRange(v.Where(data => !onlyPredictionIds.Contains(data.Id)));
                        }
                        else
                        {
                            if (onlyPredictionIds == null)
                            {
                                if (!onlyForStrucsH.Contains(s))
                                    x.AddRange(v);
                            }
                            else
                            {
                                x.AddRange(v.Where(data => !onlyPredictionIds.Contains(data.Id)));
                            }
                        }
                        return x;
                    }
                    );
                // update
                if (!reducedBucket.IsEmpty)
                {
                    // The remainder is added back through the list that originally added the
                    // bucket, without taxonomy and without a tree rebuild; the tree is rebuilt
                    // once, for all buckets, at the end.
                    remBucket.AddedInList.AddPredictionBucket(reducedBucket, task, changes, false, false);
                    // The removed values are returned: those in the old bucket whose Id is not in
                    // the remainder. Example: A:{1,2} and B:{3} with removeOnlyIds {2} keep A:{1}
                    // and B:{3}, and the prediction with Id 2 is returned.
                    retVal.AddRange(remBucket.Where(d => reducedBucket.All(r => r.Item2.Id != d.Item2.Id)).Select(t => t.Item2));
                }
                else
                {
                    retVal.AddRange(remBucket.Select(i => i.Item2));
                }
            }
            // Runs even when no bucket was found, so the shared trees are always rebuilt from the
            // current containers.
            UpdateTreeNodesWhenPredictionChanges(task, changes);
            return retVal;
        }

        // not main call, which affects parent list's changes too.
        public void UpdateTreeNodesWhenPredictionChanges(IDomainTask task, ActionChanges changes)
        {
            // Rebuilds the producers of every list under the prediction holder, not only this
            // list, because they all read the same predictions.
            var sharedPredictionsRootLists = GetListsSharingPredictions();
            foreach (var sList in sharedPredictionsRootLists)
                sList.UpdateProducers(task, changes, PositionalDataSource.UseOwnProducers);
        }

        // includes own
        public IEnumerable<Tuple<IStructure, IPositionalData>> GetContainedPredictions()
        {
            var retVal = new List<Tuple<IStructure, IPositionalData>>();
            var sharedPredictionsRootList = GetPredictionHolderList();
            // Only the holder of the shared container reports predictions; every other list gets
            // an empty list. Unlike GetPredictionsForMyChemicals, chemicals are not filtered by
            // membership here.
            if (sharedPredictionsRootList != this)
                return retVal;

            var enumerable = _predictionDataContainer.GetBuckets<IPositionalData>(RawPredictionProvider);
            foreach (var pb in enumerable)
                retVal.AddRange(pb);
            return retVal;
        }

        public StructureList GetPredictionProducingList(int predictionId)
        {
            var enumerable = _predictionDataContainer.GetBuckets<IPositionalData>(RawPredictionProvider);
            foreach (var pb in enumerable)
            {
                // Returns the list that added the first bucket containing the id, or null.
                if (pb.GetAllResults().Any(r => r.Id == predictionId))
                    return pb.AddedInList;
            }
            return null;
        }

        #endregion Prediction - typesafe

        public void AddResultsBucket(ResultProvider resultProvider, IBasicBucket bucket, ActionChanges changeCollector)
        {
            var dataResProducer = resultProvider as DataResultProducer;
            if (dataResProducer != null)
                throw new ArgumentException("DataResultProducer contains data by itself, cannot be used as key");

            // A registered, non-system provider must be the very instance the registry holds for
            // its Id; a different object with the same Id is rejected. The node update change is
            // recorded before the bucket add change.
            if (!IsSystemResultProvider(resultProvider))
            {
                if (TreeNodeRegistry.GetResultProvider(resultProvider.Id) != resultProvider)
                    throw new ArgumentException("Unregistered result provider add data: " + resultProvider.Caption);
                changeCollector?.AddChange(this, new TreeNodeUpdateChange(resultProvider));
            }

            changeCollector?.AddChange(this, new BucketAddChange(resultProvider, bucket));
            _dataContainer.AddResultsBucket(resultProvider, bucket);
        }

        public void RemoveResultsBucket(ResultProvider resultProvider, IBasicBucket bucket, ActionChanges changeCollector)
        {
            // System providers are never registered, so for them the registry check is skipped and
            // no node updates are reported.
            var updateRegistry = true;
            if (TreeNodeRegistry.GetResultProvider(resultProvider.Id) != resultProvider)
            {
                if (IsSystemResultProvider(resultProvider))
                    updateRegistry = false;
                else
                    throw new ArgumentException("Unregistered result provider removes data: " + resultProvider.Caption);
            }

            // The bucket is removed from the data container of every list that GetAllListsInTree
            // returns, not only from this one.
            IReadOnlyList<StructureList> structureLists = GetAllListsInTree();
            foreach (var sl in structureLists)
                sl._dataContainer.RemoveResultsBucket(resultProvider, bucket);
                
            if (changeCollector != null)
            {                
                changeCollector.AddChange(this, new BucketRemoveChange(resultProvider, bucket));
                if (!updateRegistry)
                    return;

                // Each of those lists must have a node with this Id. A list without one throws,
                // after the data has already been removed everywhere.
                foreach (var sl in structureLists)
                {
                    var rp = sl.TreeNodeRegistry.GetResultProvider(resultProvider.Id);
                    if (rp == null)
                        throw new ArgumentException("Node not found!?");
                    changeCollector.AddChange(sl, new TreeNodeUpdateChange(rp));
                }
            }
        }

        #region IResultGetter implementation

        // only these can be null which can producer multiple results for a chemical, else one result required on call
        public static IEnumerable<Tuple<IStructure, IReadOnlyList<IDataWithId>>> GetData(
            DataResultProducer provider, bool aggregateData,
            IEnumerable<IStructure> structures)
        {
            // A null provider, or in GetDistributedData a designation that is not a
            // DataResultProducer, yields the shared empty sequence.
            return provider?.GetData(structures, aggregateData) ?? NoData;
        }

        public static IEnumerable<Tuple<IStructure, IDesignation, IReadOnlyList<IDataWithId>>> GetDistributedData(IDesignation provider, IReadOnlyList<IStructure> structures)
        {
            var producer = provider as DataResultProducer;
            return producer?.GetDistributedData(structures) ?? NoDistributedData;
        }

        #endregion IResultGetter implementation

        public DataState GetDataState()
        {
            EndpointDataVariationInfoItem dataInfoItem;
            lock (_infoItems)
                dataInfoItem = _infoItems.LastOrDefault(x => x is EndpointDataVariationInfoItem) as EndpointDataVariationInfoItem;

            var dataBuckets = _dataContainer.GetBuckets<IDataWithId>(RawDataProvider);
            var retVal = new DataState(dataBuckets, dataInfoItem);

            // Every direct child of DataMasterRoot must be a DataResultProducer; any other node
            // type aborts the snapshot.
            List<ResultProvider> dataNodes = DataMasterRoot.AllChildNodes();
            foreach (ResultProvider dtn in dataNodes)
            {
                var childDataNode = dtn as DataResultProducer;
                if (childDataNode != null)
                    retVal.StoreDataProducerState(childDataNode);
                else
                    throw new InvalidOperationException("Non data producer in DataMasterRoot: " + dtn);
            }

            return retVal;
        }

        public void SetDataState(DataState dataState, ActionChanges changes)
        {
            // Buckets from the state are added to the existing raw data; what is already there is
            // not deleted.
            foreach (var data in dataState.DataBuckets)
            {
                _dataContainer.AddResultsBucket(RawDataProvider, data);
            }
            SetDataInfoItem(dataState.DataInfoItem);

            List<ResultProvider> dataNodes = DataMasterRoot.AllChildNodes();
            var restored = dataState.RestoreDataProducerState();
            var stateProducers = dataState.AllProducers();

            // Nodes missing from the snapshot are unregistered. Restored producers are reported as
            // added, and the remaining snapshot producers as updated. changes must not be null.
            dataNodes.RemoveAll(x => stateProducers.Contains(x));
            changes.AddChange(this, new TreeNodesRemoveChange(dataNodes));
            TreeNodeRegistry.DeleteDynamicProducers(dataNodes);

            changes.AddChange(this, new TreeNodesAddChange(restored));
            var updated = stateProducers.ToList();
            updated.RemoveAll(x => restored.Contains(x));
            changes.AddChange(this, new TreeNodeUpdateChange(updated));
        }
        #endregion IResultStore implementation

        public IResultsBucket<IDataWithId> LoadNewDbData(IDomainTask myTask,
            IEnumerable<Tuple<IStructure, IPositionalData>> dataEnumerator, SubstanceMode dataTypeMode,
            ActionChanges changes, bool deleteExistingData)
        {
            // Stamps every entry with the same mode and forwards to the overload that takes a mode
            // per entry.
            var c = dataEnumerator.Select(b => new Tuple<IStructure, IPositionalData, SubstanceMode>(b.Item1, b.Item2, dataTypeMode));
            return LoadNewDbData(myTask, c, changes, deleteExistingData);
        }
        public IResultsBucket<IDataWithId> LoadNewDbData(IDomainTask myTask,
            IEnumerable<Tuple<IStructure, IPositionalData, SubstanceMode>> dataEnumerator,
            ActionChanges changes, bool deleteExistingData)
        {
            HashSet<int> existingDataIds;
            // With deleteExistingData, all raw data buckets and the distributed node data are
            // dropped. Otherwise the Ids already loaded are collected so they are not loaded
            // twice.
            if (deleteExistingData)
            {
                // This type of data is the first element in results container tuple
                IEnumerable<IResultsBucket<IDataWithId>> removed = _dataContainer.DeleteResultBuckets<IDataWithId>(RawDataProvider);
                foreach (var remBucket in removed)
                    changes?.AddChange(this, new BucketRemoveChange(RawDataProvider, remBucket));

                ClearDistributedDynamicData();
                existingDataIds = null;
            }
            else
            {
                existingDataIds = new HashSet<int>();
                var existingBuckets = _dataContainer.GetBuckets<IDataWithId>(RawDataProvider);
                existingDataIds.UnionWith(existingBuckets.SelectMany(x => x.GetAllResults().Select(r => r.Id)));
            }

            // All newly loaded data goes into one new bucket under a fixed gather id.
            var newDataBucket = new MultiValueResultBucket<IDataWithId>(ServerConst.GatherDataGuid);

            using (var dataGatherTask = myTask.CreateSubDomainTask("Load data", -1, false))
            {
                var dynamicTreeBuilder = new DynamicTreeBuilder(dataGatherTask, this, changes, true);
                // The builder first receives the data already held by this list's own producers
                // plus this list's predictions, and then the new entries, so the rebuilt tree
                // covers both.
                UpdateProducersFromExistingData(dataGatherTask, PositionalDataSource.UseOwnProducers, dynamicTreeBuilder);

                // Filtering and stripping are lazy and run while BuildProducers enumerates.
                // Example: with existing Ids {5,7}, incoming Ids 5, 8 and 9 yield only 8 and 9.
                var detailedLoad = dataEnumerator.Where(d => existingDataIds == null || !existingDataIds.Contains(d.Item2.Id))
                    .Select(d => new Tuple<IStructure, IDesignation, IDataWithId>(d.Item1, d.Item2,
                        StripDataHelper.StripData(d.Item2, d.Item3)));

                int dataCount = 0;
                dynamicTreeBuilder.BuildProducers(dataGatherTask, detailedLoad,
                    (structure, wdata) =>
                {
                    newDataBucket.AddResult(structure, wdata);
                    // The callback can run concurrently, hence the interlocked counter. Status
                    // shows the count with thousand separators, for example "12,345 loaded".
                    Interlocked.Increment(ref dataCount);
                    dataGatherTask.Status = $"{dataCount:#,0} loaded";
                });

                // On cancellation, null is returned and the new bucket is not stored; deletions
                // made above remain.
                if (myTask.Token.IsCancellationRequested)
                    return null;

                dynamicTreeBuilder.FinalizeNodeBuild(myTask);
            }
            // The bucket is stored and reported only after the sub-task is disposed and the tree
            // is finalized.
            _dataContainer.AddResultsBucket(RawDataProvider, newDataBucket);
            changes?.AddChange(this, new BucketAddChange(RawDataProvider, newDataBucket));
            return newDataBucket;
        }
        public StructureList GetPredictionHolderList()
        {
            var retVal = this;
            while (true)
            {
                // Climbs while the parent holds the very same prediction container object.
                // Example: root R, child C and grandchild G created from it all share R's
                // container, so calling this on G, C or R returns R.
                var parent = retVal.ParentList as StructureList;
                if (parent == null)
                    break;
                if (retVal._predictionDataContainer != parent._predictionDataContainer)
                    break;
                retVal = parent;
            }
            return retVal;
        }

        private IEnumerable<StructureList> GetListsSharingPredictions()
        {
            // Starting from the holder means lists above this one that share the container are
            // included too.
            var rootPredictionHolderList = GetPredictionHolderList();

            var structureLists = rootPredictionHolderList.GetAllListsInTree();
            return structureLists;
        }

        #region Structure list dynamic tree

        // shall be called when new predictions or data is added. does not effect tree below FooterList.
        public void UpdateProducers(IDomainTask task, ActionChanges changes, PositionalDataSource positionalSource)
        {
            // positionalSource chooses where the existing data comes from; FinalizeNodeBuild runs
            // once all of it is built.
            var sharedL = new DynamicTreeBuilder(task, this, changes, true);
            UpdateProducersFromExistingData(task, positionalSource, sharedL);
            sharedL.FinalizeNodeBuild(task);
        }

        // better here because if we work with document predictions, data extraction needs them, but GUI creates data
        private IEnumerable<Tuple<IStructure, IDesignation, IDataWithId>> ExtractFromDb(out int allCount, IDomainTask task)
        {
            var ext = new List<Tuple<IStructure, IDataWithId, SubstanceMode>>();
            // Only chemicals of this list are read; a chemical without raw data is skipped.
            foreach (var structure in this)
            {
                List<IDataWithId> bbb;
                // no Add* automatic creation here! Throws new exception containing call point and info for investgation
                if (_dataContainer.GetResults(RawDataProvider, structure, out bbb))
                    ext.AddRange(bbb.Select(oldData => new Tuple<IStructure, IDataWithId, SubstanceMode>(structure, oldData,
                        SimpleDataHelper.DataCollectMode(oldData))));
            }
            
            var allData = GatherDataHelper.LoadDataDetails(task, ext);
            // allCount is the number of raw entries before detail loading, and it serves as the
            // progress total.
            allCount = ext.Count;

            return allData;
        }

        private IReadOnlyList<Tuple<IStructure, IDesignation, IDataWithId>> GetPredictionsList()
        {
            var retVal = new List<Tuple<IStructure, IDesignation, IDataWithId>>();
            // Each returned tuple uses the prediction as both its designation and its data.
            foreach (var structure in this)
            {
                List<IPositionalData> pred;
                // no Add* automatic creation here! Throws new exception containing call point and info for investgation
                if (_predictionDataContainer.GetResults(RawPredictionProvider, structure, out pred))
                    retVal.AddRange(pred.Select(predict => new Tuple<IStructure, IDesignation, IDataWithId>(structure, predict, predict)));
            }
            return retVal;
        }


        public IReadOnlyList<IDataWithId> GetPredictionsList(IStructure chem, IDesignation position)
        {
            // The best-matching node is used, so a partial metadata match still returns data from
            // the deepest matched node. When no DataResultProducer is found, an empty array is
            // returned.
            var dataProducer = GetProviderByDesignation(position, true) as DataResultProducer;
            if (dataProducer == null)
                return new IDataWithId[0];
            return dataProducer.GetDataForChemical(chem, true);
        }

        #region Structure list Data & prediction infrastructure

        private IEnumerable<Tuple<IStructure, IDesignation, IDataWithId>> GetExitingData(bool ownData, out int dataCount)
        {
            // With ownData false the parent list is read instead; a list without a StructureList
            // parent gets no data and a count of zero.
            StructureList srcStructures = ownData ? this : ParentList as StructureList;
            dataCount = 0;
            if (srcStructures == null)
                return Enumerable.Empty<Tuple<IStructure, IDesignation, IDataWithId>>();
            var toDynTree = GetDistributedData(srcStructures.DataMasterRoot, srcStructures);

            // Predictions are excluded because UpdateProducersFromExistingData adds them
            // separately from the prediction container. ToList matters: the data comes from
            // DataMasterRoot's distributed data, which the caller clears right afterwards.
            var allData =
                toDynTree.SelectMany(tpl =>
                    tpl.Item3.Where(d => !(d is IToolboxPrediction))
                        .Select(d =>
                            new Tuple<IStructure, IDesignation, IDataWithId>(tpl.Item1, tpl.Item2, d)))
                    .ToList();

            dataCount = allData.Count;
            return allData;
        }

        // 1) shall be called after structures are updated or added, while dynamic tree is relevant
        // 2) to read all data from local store and insert them into the dynamic tree (preprocessing GUI tree)
        private void UpdateProducersFromExistingData(IDomainTask task, PositionalDataSource positionalSource, DynamicTreeBuilder builder)
        {
            IEnumerable<Tuple<IStructure, IDesignation, IDataWithId>> existing;
            int allCount;

            // Each case sets both the data sequence and allCount; an unknown value throws.
            switch (positionalSource)
            {
                case PositionalDataSource.ExtractFromDb:
                    existing = ExtractFromDb(out allCount, task);
                    break;
                case PositionalDataSource.UseParentProducers:
                    existing = GetExitingData(false, out allCount);
                    break;
                case PositionalDataSource.UseOwnProducers:
                    existing = GetExitingData(true, out allCount);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(positionalSource), positionalSource, null);
            }

            var predictions = GetPredictionsList();
            allCount += predictions.Count;
            // Union drops tuples that are equal item by item, so a triple found in both sources is
            // built only once.
            existing = existing.Union(predictions);

            // purge previous distribution cache from root
            ClearDistributedDynamicData();

            // With nothing to build, the method returns after the purge, leaving the distributed
            // data empty.
            if (allCount == 0)
                return;

            // Progress counts one work item per built entry.
            using (var taskEndpointTree = task.CreateSubDomainTask("Preparing dynamic tree...", allCount, true))
            {
                builder.BuildProducers(task, existing,
                    (s, d) =>
                {
                    taskEndpointTree.WorkItemDone();
                });
            }
        }
        #endregion Structure list Data & prediction infrastructure

        #endregion Structure list dynamic tree


        #region DataMasterRoot (former: FooterList)

        /// <summary>
        /// Root of the data nodes. GetDataState, SetDataState and UpdateNodeStatistics expect its
        /// subtree to consist of DataResultProducer nodes.
        /// </summary>
        public DataResultProducer DataMasterRoot => TreeNodeRegistry.DataMasterRoot;

        #endregion DataMasterRoot (former: FooterList)

        #region NonDataMasterRoot

        public ResultProvider NonDataMasterRoot => TreeNodeRegistry.NonDataMasterRoot;

        #endregion NonDataMasterRoot

        #region TreeNodes related methods

        public IReadOnlyList<ResultProvider> AllTreeNodes => TreeNodeRegistry.Providers;

        public IReadOnlyList<CalculatorResultProvider> GetParameterProviders()
        {
            return TreeNodeRegistry.GetParameterProviders();
        }

        public IReadOnlyList<ProfileResultProvider> GetPlainProfilers()
        {
            return TreeNodeRegistry.GetPlainProfilers();
        }

        public IReadOnlyList<MetabolismResultProvider> GetPlainMetaboProviders()
        {
            return TreeNodeRegistry.GetPlainMetaboProviders();
        }

        public IReadOnlyList<ProfilerWithMetabolismResultProvider> GetMetaboProfProviders()
        {
            return TreeNodeRegistry.GetMetaboProfProviders();
        }

        #endregion TreeNodes related methods

        #region IMixtureMultilier implementation

        /// <summary>
        /// null when no multiplication options are set.
        /// </summary>
        public MultiplicationType? MixtureType
        {
            get
            {
                return MultiplicationOptions?.Type;
            }
        }

        /// <summary>
        /// Holds this list's own node instances. InheritHiddenNodes maps the parent's set by
        /// caption path, and UpdateNodeStatistics passes the set to every aggregation.
        /// </summary>
        public readonly HashSet<ResultProvider> HiddenNodes = new HashSet<ResultProvider>();
        public IPersistListCreateAction PersistAction { get; set; }
        public ListMultiplicationOptions MultiplicationOptions { get; set; }
        public override string ToString()
        {
            return $"Id={Id}; Count={Count}; Caption={Caption}";
        }

        #endregion IMixtureMultilier implementation

        #region IEnumerable<IChemicalStructure> implementation

        public IEnumerator<IStructure> GetEnumerator()
        {
            return _structures.GetEnumerator();
        }

        #endregion IEnumerable<IChemicalStructure> implementation

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public void RegisterProviders(IReadOnlyList<ResultProvider> toRegisterList, ActionChanges changes)
        {
            // An empty list registers nothing and records no change.
            if (!toRegisterList.Any())
                return;

            TreeNodeRegistry.RegisterProviders(toRegisterList, false);
            changes?.AddChange(this, new TreeNodesAddChange(toRegisterList));
        }

        public void RegisterProvider(ResultProvider resultProvider, ActionChanges changes)
        {
            TreeNodeRegistry.RegisterProvider(resultProvider);
            changes?.AddChange(this, new TreeNodesAddChange(resultProvider));
        }

        public void UnRegisterProducers(IReadOnlyList<ResultProvider> toDeleteProducers, ActionChanges changes)
        {
            if (toDeleteProducers == null || !toDeleteProducers.Any())
                return;

            // Each producer's data buckets are deleted before the producers leave the registry;
            // the removal changes are recorded only when changes is given.
            foreach (var toDeleteProducer in toDeleteProducers)
            {
                IEnumerable<IBasicBucket> buckets = _dataContainer.DeleteResultBuckets(toDeleteProducer);
                if (changes == null)
                    continue;
                foreach (var bucket in buckets)
                    changes.AddChange(this, new BucketRemoveChange(toDeleteProducer, bucket));
            }

            TreeNodeRegistry.DeleteDynamicProducers(toDeleteProducers);
            changes?.AddChange(this, new TreeNodesRemoveChange(toDeleteProducers));
        }

        public void ClearResultsFromProducersWithoutChildLists(IEnumerable<ResultProvider> producers, ActionChanges changes)
        {
            var enumerable = producers as ResultProvider[] ?? producers.ToArray();
            // The update change for all producers is recorded before their buckets are deleted;
            // the nodes themselves stay registered.
            changes?.AddChange(this, new TreeNodeUpdateChange(enumerable));
            foreach (var resProducer in enumerable)
            {
                IEnumerable<IBasicBucket>
                    x = _dataContainer.DeleteResultBuckets(resProducer);

                if (changes == null)
                    continue;

                foreach (var bucket in x)
                    changes.AddChange(this, new BucketRemoveChange(resProducer, bucket));
            }
        }

        #region Endpoints, hierarchy etc...

        public ResultProvider GetProviderById(int providerId)
        {
            return TreeNodeRegistry.GetResultProvider(providerId);
        }

        public ResultProvider GetProviderByPath(IReadOnlyList<string> treePositionPath)
        {
            return TreeNodeRegistry.ResultProducerFromPath(treePositionPath);
        }

        public IEnumerable<ResultProvider> GetProvidersContainingDesignation(IDesignation designation)
        {
            // The rigid path is resolved first; if it is not found, nothing matches.
            var rigidNode = TreeNodeRegistry.ResultProducerFromPath(designation.RigidPath);
            if (rigidNode == null)
                return new List<ResultProvider>();
            
            // A null or empty description means the rigid node alone.
            if (designation.Description == null || designation.Description.IsEmpty())
                return new [] { rigidNode };

            // Otherwise every flexible descendant whose description contains the requested one is
            // returned, lazily.
            return rigidNode.AllChildNodes()
                .Where(p => { var flex = p as ITreeNodeFlexibleEndpoint; return flex != null && flex.Description.Contains(designation.Description); } );
        }

        /// <summary> Returns null, if not found. </summary>
        /// <param name="designation"></param>
        /// <param name="returnBestMatch"> Otherwise returns null for partial metadata match </param>
        public ResultProvider GetProviderByDesignation(IDesignation designation, bool returnBestMatch = false)
        {
            var foundRigid = TreeNodeRegistry.ResultProducerFromPath(designation.RigidPath);

            ResultProvider retVal;
            if (foundRigid == null)
                retVal = null;
            else if (designation.Description == null)
                retVal = foundRigid;
            else
            {
                // Walks down flexible child nodes, and each step consumes one metadata entry equal
                // to the child's metadata. Example: metadata {m1,m2} under rigid node R. A child
                // matching m1, then its child matching m2, empties the list, and that grandchild
                // is returned. If only m1 matched, returnBestMatch gives the m1 child, otherwise
                // null. A description without metadata returns the rigid node.
                var metadata = designation.Description.AllMetaData.ToList();
                while (metadata.Count > 0)
                {
                    var found = false;
                    foreach (var child in foundRigid.ChildNodes)
                    {
                        var dtn = child as ITreeNodeFlexibleEndpoint;
                        if (dtn == null)
                            continue;
                        var nodeMd = dtn.GetMetaData();
                        // The matched entry is removed so it cannot match again further down.
                        var rem = metadata.FirstOrDefault(md => md.Equals(nodeMd));
                        if (rem == null)
                            continue;
                        metadata.Remove(rem);
                        foundRigid = child;
                        found = true;
                        break;
                    }

                    if (!found)
                        break;
                }
                retVal = returnBestMatch ? foundRigid : (metadata.Count == 0 ? foundRigid : null);
            }
            
            return retVal;
        }

        public virtual ChemicalListRef ToTransportList(ListChangeEnum transferWhat = ListChangeEnum.All)
        {
            // The target chemical id and target node id are sent only when they are present and
            // their flags are requested.
            Guid? targetChemicalId = TargetChemical == null || !transferWhat.HasFlag(ListChangeEnum.TargetChemical)
                ? (Guid?)null
                : TargetChemical.UniqueId;
            int? targetNodeId = TargetEndpointNode == null || !transferWhat.HasFlag(ListChangeEnum.TargetEndpoint)
                ? (int?)null
                : TargetEndpointNode.Id;

            // -1 stands for no parent list.
            var retVal = new ChemicalListRef(Caption, OwnerDocument.Id, ParentList?.Id ?? -1, Id, targetChemicalId, targetNodeId, ListType);
            FillRefList(retVal, CustomChemHeaders, Statistics, transferWhat);
            // The header count is checked against the chemical count after the reference has been
            // filled.
            if (CustomChemHeaders != null && CustomChemHeaders.Count != Count)
                throw new ArgumentException("Headers count different than chemicals count!\n" + this);
            return retVal;
        }

        protected void FillRefList(ChemicalListRef refList, IEnumerable<string> chemHeaders, ChemicalListStatistics statistics,
            ListChangeEnum transferWhat = ListChangeEnum.All)
        {
            refList.IsOrphan = IsOrphan;
            refList.IsPersistOrphan = IsPersistOrphan;
            // The statistics are sent as a new ChemicalListStatistics built from the given one.
            refList.Statistics = new ChemicalListStatistics(statistics);

            if (transferWhat.HasFlag(ListChangeEnum.Chemicals))
            {
                refList.ChemRefs.AddRange(this.Select(c => new ChemicalRef(c.SubstanceType, c.UniqueId)));
                if (chemHeaders != null)
                    refList.CustomChemHeaders = new List<string>(chemHeaders);
            }

            if (transferWhat.HasFlag(ListChangeEnum.SubLists))
            {
                // Sublists are transported recursively with the same flags.
                foreach (StructureList subList in ChildLists)
                    refList.AddSubList(subList.ToTransportList(transferWhat));
            }

            if (transferWhat.HasFlag(ListChangeEnum.HiddenNodes))
                refList.HiddenNodes = new List<int>(HiddenNodes.Select(n => n.Id));

            if (transferWhat.HasFlag(ListChangeEnum.TreeNodes))
            {
                // Substance id and parameter nodes are not sent one by one; only flags saying
                // whether they exist are set.
                refList.HasSubstanceIdNodes = CreateProviderType.HasFlag(PredefinedResultProviderType.SubstanceId);
                refList.HasParameterNodes = CreateProviderType.HasFlag(PredefinedResultProviderType.Parameters);
                foreach (var node in AllTreeNodes)
                {
                    if (node is ITreeNodeSubstanceId || node is ITreeNodeParameter)
                        continue;
                    TreeNodeTransportAbstract transportNode = node.ToTransportNode(this, refList.NodeTransporter);
                    refList.ResultProducers.Add(transportNode);
                }
            }

            if (transferWhat.HasFlag(ListChangeEnum.HelpBits))
            {
                if (!HelpersChecked)
                    throw new InvalidOperationException("Chemical list is transferred without checked helpers. Consider transporting list throw ActionChanges!");
                foreach (var helpBit in HelpBits)
                {
                    // The producer of each help bit is cast to IToolboxObjectId to get its Guid.
                    var helpBitRef = new HelpBitRef(((global::Toolbox.General.Objects.IToolboxObjectId)helpBit.Producer).Guid, helpBit.Type, helpBit.Ignored, helpBit.Message,
                        helpBit.Actions.ToList(), helpBit.MarkByWsCalculatorGuid, helpBit.HighlightSameSmilesAsTarget);
                    refList.HelpBits.Add(helpBitRef);
                }
            }
        }

        #endregion Endpoints, hierarchy etc...


        #region CustomChemHeaders

        public IReadOnlyList<string> CustomChemHeaders => _customChemHeaders;   // optional, can be null

        private List<string> _customChemHeaders;
        #endregion CustomChemHeaders
        #region Provider getters
        
        public IReadOnlyList<DataResultProducer> GetRigidEndpointWithData()
        {
            // Returns nodes that are rigid, are leaves and have data.
            return TreeNodeRegistry.GetDataProviders(true, true, true);
        }

        public IEnumerable<DataResultProducer> GetDataProviders(bool onlyRigid, bool onlyLeaf, bool onlyWithData)
        {
            return TreeNodeRegistry.GetDataProviders(onlyRigid, onlyLeaf, onlyWithData);
        }

        public ResultProvider GetSubstanceIdRoot()
        {
            // Returns the first registry root that is a substance id node, or null.
            return TreeNodeRegistry.Roots.FirstOrDefault(r => r is ITreeNodeSubstanceId);
        }

        public IEnumerable<ResultProvider> GetCalculatorProviders(IEnumerable<string> onlyTheseCaptions = null)
        {
            var retVal = new List<ResultProvider>();
            var parameters = TreeNodeRegistry.GetParameterProviders();
            // null means all parameter providers; otherwise providers are matched by exact
            // caption.
            if (onlyTheseCaptions == null)
                retVal.AddRange(parameters);
            else
                retVal.AddRange(parameters.Where(x => onlyTheseCaptions.Contains(x.Caption)));
            return retVal;
        }

        public IEnumerable<string> GetExperimentalDataRoots()
        {
            // Returns the captions of the roots that are predefined endpoint nodes.
            return TreeNodeRegistry.Roots.Where(r => r is ITreeNodePredefinedEndpoint).Select(r => r.Caption);
        }

        #endregion Provider getters

        public void MoveChemical(int fromIndex, int toIndex)
        {
            if (fromIndex == toIndex)
                return;

            // The indexer throws for an out-of-range fromIndex before anything changes.
            var elementAt = this[fromIndex];
            if (TargetChemical == elementAt)
                throw new ArgumentException("Cannot move target chemical!");

            // toIndex names the position, in the original order, before which the chemical lands;
            // once the chemical is removed, later positions shift left. Example: [A,B,C,D], moving
            // 0 to 3, makes toIndex 2 and gives [B,C,A,D].
            if (toIndex > fromIndex)
                toIndex--;

            _structures.RemoveAt(fromIndex);
            _structures.Insert(toIndex, elementAt);

            // Headers move the same way, so each keeps labeling the same chemical.
            if (_customChemHeaders == null)
                return;

            var customHeaderType = _customChemHeaders[fromIndex];
            _customChemHeaders.RemoveAt(fromIndex);
            _customChemHeaders.Insert(toIndex, customHeaderType);
        }

        public void UpdateNodeStatistics(IDomainTask task, ActionChanges changes)
        {
            using (var efficientUpdateTask = task.CreateSubDomainTask("Update node statistics", -1, false))
            {
                // Collects the two levels below DataMasterRoot's children; the casts require both
                // levels to be DataResultProducer nodes.
                var children = new List<DataResultProducer>();
                foreach (ResultProvider root in DataMasterRoot.ChildNodes)
                    children.AddRange(root.ChildNodes.Cast<DataResultProducer>());
                var grandchildren = new List<DataResultProducer>();
                foreach (DataResultProducer child in children)
                    grandchildren.AddRange(child.ChildNodes.Cast<DataResultProducer>());

                // Aggregation runs level by level, from the grandchildren up to DataMasterRoot.
                // Each Parallel.ForEach finishes before the next starts, so a level is aggregated
                // only after the level beneath it. Only the grandchildren get true as the first
                // argument.
                Parallel.ForEach(grandchildren, efficientUpdateTask.ParallelOptions,
                    (root, loopState) => root.AggregateData(true, HiddenNodes));

                Parallel.ForEach(children, efficientUpdateTask.ParallelOptions,
                    (root, loopState) => root.AggregateData(false, HiddenNodes));

                Parallel.ForEach(DataMasterRoot.ChildNodes, efficientUpdateTask.ParallelOptions,
                    (root, loopState) =>
                    {
                        var prodNode = root as DataResultProducer;
                        prodNode?.AggregateData(false, HiddenNodes);
                    });

                // The master root's statistic is kept as TotalStatistics, and the root's data is
                // cleared right after, so only the statistic object survives.
                DataMasterRoot.AggregateData(false, HiddenNodes);
                TotalStatistics = DataMasterRoot.DataStatistic;
                DataMasterRoot.ClearData();

                // List statistics are recomputed from the new totals and reported.
                UpdateStatistics(changes, task);
            }
        }

        public DatabaseNodeStatistic TotalStatistics { get; private set; }

        public ChemicalListStatistics UpdateStatistics(ActionChanges changes, IDomainTask task)
        {
            int totalChemWithVal = TotalStatistics?.ChemicalsWithValue ?? 0;
            int totalValues = TotalStatistics?.ValuesCount ?? 0;
            // Predictions are counted from member chemicals, not taken from TotalStatistics.
            // Example: ValuesCount 50 with 12 predictions gives 38 non-prediction values.
            int totalPredictions = GetPredictionsForMyChemicals().Count();
            int totalNonPredictions = totalValues - totalPredictions;

            var tagStat = TargetEndpointNode?.DataStatistic;
            int totalTagWithVal = 0;
            int totalTagNoPredNoVal = 0;
            // The target figures stay zero until TargetEndpointNode is set and has a statistic.
            if (tagStat != null)
            {
                totalTagWithVal = tagStat.ChemicalsWithValue;
                totalTagNoPredNoVal = tagStat.ValuesCount - tagStat.PredictionsCount;
            }

            Statistics = new ChemicalListStatistics(Count, totalChemWithVal, totalNonPredictions,
                totalTagWithVal, totalTagNoPredNoVal, totalPredictions);
            changes?.AddChange(this, new ListUpdateChange(this, ListChangeEnum.Statistics, task, true));

            return Statistics;
        }

        // COMPATIBILITY: this field does not exist in the old application
        public ChemicalListStatistics Statistics { get; private set; }

        public IReadOnlyList<ResultProvider> EndpointTreeRoots
        {
            get
            {
                return TreeNodeRegistry.Roots;
            }
        }

        public void InheritHiddenNodes()
        {
            var parentList = ParentList as StructureList;
            // Lists without a StructureList parent keep their hidden nodes unchanged.
            if (parentList == null)
                return;
            HiddenNodes.Clear();
            foreach (var n in parentList.HiddenNodes)
            {
                var path = n.PathCaptions; // faster than rigid
                // Parent nodes whose caption path does not exist in this registry are dropped.
                var nn = TreeNodeRegistry.ResultProducerFromPath(path);
                if (nn != null)
                    HiddenNodes.Add(nn);
            }
        }

        #region IStructure

        public int Count => _structures.Count;
        public IStructure this[int index] => _structures[index];

        #endregion

        public int IndexOf(IStructure structure)
        {
            return _structures.IndexOf(structure);
        }

        public int IndexOfId(Guid guid)
        {
            // Same lookup as GetIndexById; returns -1 when the id is not a member.
            return _structures.FindIndex(c => c.UniqueId.Equals(guid));
        }

        public override void Clear()
        {
            // This method does not clear the prediction container, which can be shared with other
            // lists, nor information items, hidden nodes or custom headers.
            base.Clear();
            _chemicalQuantities.Clear();
            _structures.Clear();
            _structSet.Clear();
            _appliedActions.Clear();
            TreeNodeRegistry.Clear();
            _dataContainer.Clear();
        }
    }
}
