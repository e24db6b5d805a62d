/*
 * Builds and updates the tree of data result producers under a structure list's master root. Each
 * data item is placed under a path of one level per rigid path entry followed by one level per
 * flexible category set. The constructor records the producers already in the tree and, when the
 * list has a target endpoint, works out that endpoint's category order (possibly adding taxonomy
 * levels) and creates its node first. BuildProducers then runs many designations in parallel
 * through CreateTreeNode, recording every touched producer in a shared concurrent dictionary and
 * attaching data only at leaf nodes. FinalizeNodeBuild must run afterwards to sort touched
 * producers into new, updated and deleted ones, register or unregister them, and record the
 * changes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.Endpoint;
using RENDALOR.Toolbox.Server.Declarations.Results.Changes;
using RENDALOR.Toolbox.Server.Declarations.Results.Changes.TreeNodes;
using RENDALOR.Toolbox.Server.Declarations.Service;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.UoM.Interfaces;
using Toolbox.Docking.Api.Control;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Helper;
using Toolbox.General.Metadata;

namespace RENDALOR.Toolbox.Server.Declarations.DynamicTree
{
    internal partial class DynamicTreeBuilder
    {
        /// <summary>
        /// Caption pool shared by every builder in the process, so equal caption strings resolve to
        /// a single instance; entries are only ever added, never removed.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> AllCaptions = new ConcurrentDictionary<string, string>();
        private readonly StructureList                                    _list;
        private readonly ActionChanges                                    _changes;
        private readonly bool                                             _deleteNotUsedNodes;
        private readonly IReadOnlyList<string>                            _targetEndpointRigid;
        private readonly IReadOnlyList<IReadOnlyList<string>>             _targetEndpointCategories;
        private readonly SetTreeHierarchyOptions                          _dynamicSettings;
        
        /// <summary>
        /// Every producer touched during this build, keyed by Id. It is concurrent because
        /// BuildProducers fills it from parallel loop bodies, and TryAdd keeps the first instance
        /// seen for an Id.
        /// </summary>
        private readonly ConcurrentDictionary<int, DataResultProducer> _newAndUpdatedProducers = new ConcurrentDictionary<int, DataResultProducer>();

        /// <summary>
        /// Producers under the master root before this build started. FinalizeNodeBuild uses it to
        /// tell new nodes from existing ones and, once new ones are removed, as the pool of
        /// deletion candidates.
        /// </summary>
        private readonly HashSet<DataResultProducer>                   _preExistingProducers;

        private readonly IToolboxFormatOptions               _formatOptions;

        public DynamicTreeBuilder(IDomainTask task, StructureList list, ActionChanges changes, bool deleteNotUsedNodes)
        {
            _list               = list;

            _changes            = changes;

            _deleteNotUsedNodes = deleteNotUsedNodes;

            _dynamicSettings    = _list.DynamicTreeSettings;

            _formatOptions      = task.FormatOptions;
            
            // Cast throws if any child node of the master root is not a DataResultProducer.
            _preExistingProducers = new HashSet<DataResultProducer>(_list.DataMasterRoot.AllChildNodes().Cast<DataResultProducer>());


            if (_list.TargetEndpoint != null)
            {
                // The out arguments assign the readonly fields, which is allowed only in a
                // constructor. Without a target endpoint both stay null, and BuildProducers then
                // uses the dynamic settings for every designation.
                IDesignation targetEndpoint = PrepareTargetEndpoint(task, out _targetEndpointRigid, out _targetEndpointCategories);

                // The target endpoint node is built before any data arrives, so it exists even
                // when no data item reaches it. Its producers also count as touched.
                _list.TargetEndpointNode = CreateTreeNode(targetEndpoint, _targetEndpointCategories, task,(producer,leaf) =>
                {
                    _newAndUpdatedProducers.TryAdd(producer.Id, producer);
                });

                MarcTargetEndpointToCollectData(true);
            }
        }

        /// <summary>
        /// Returns the pooled instance for an equal caption, storing the given string the first
        /// time it is seen.
        /// </summary>
        private static string UniqueCaptions(string caption)
        {
            return AllCaptions.GetOrAdd(caption, caption);
        }
        
        /// <summary>
        /// Each unified caption, in order, becomes one flexible level. If a settings group for the
        /// rigid path contains the caption, the whole group forms that level, and the group's other
        /// captions are skipped when they come up later. Example: captions A, B, C with a settings
        /// group [B, C] give the levels [A] and [B, C].
        /// </summary>
        private IDesignation PrepareTargetEndpoint(IDomainTask task, out IReadOnlyList<string> teRigid, out IReadOnlyList<IReadOnlyList<string>> teCategories)
        {
            DesignationOrdered targetEndpoint = AddTaxonomyLevels(_list.TargetEndpoint,task);

            List<string> orderedCaption = targetEndpoint.DescriptionOrdered.OrderedCaptions.Select(MetaDataUnifyHelper.UnifyCaption).ToList();

            teRigid = targetEndpoint.RigidPath.Select(MetaDataUnifyHelper.UnifyRigidPath).ToList();

            List<List<string>> categories = new List<List<string>>();

            IReadOnlyList<IReadOnlyList<string>> settings = _dynamicSettings.GetSettings(teRigid);

            HashSet<string> alreadyCoveredCategs = new HashSet<string>();

            foreach (string teCategory in orderedCaption)
            {
                if(alreadyCoveredCategs.Contains(teCategory))
                    continue;

                // When groups overlap, the first group that contains the caption wins.
                IReadOnlyList<string> category  = settings.FirstOrDefault(x => x.Contains(teCategory));

                List<string>          addCateg  = category != null ? category.ToList() : new List<string>(new []{teCategory});

                categories.Add(addCateg);

                alreadyCoveredCategs.UnionWith(addCateg);
            }

            teCategories = categories;

            return targetEndpoint;
        }

        /// <summary>
        /// Returns the input unchanged when there is no string description, when more than one
        /// taxonomy rank name already appears among the description names, or when no taxonomy is
        /// found. Otherwise the biolibrary service fills a copy of the description for the species,
        /// and missing taxonomy identifiers are inserted into the caption order.
        /// </summary>
        private DesignationOrdered AddTaxonomyLevels(DesignationOrdered targetEndpoint, IDomainTask task)
        {
            if(targetEndpoint.Description?.StringDescription == null)
                return targetEndpoint;

            int taxonomyCount = targetEndpoint.Description.AllNames.Count(x => ToolboxConsts.TaxonomyRanks.Contains(x));

            if (taxonomyCount > 1) return targetEndpoint;
 

            IReadOnlyList<string> teCategories = targetEndpoint.DescriptionOrdered.OrderedCaptions.Select(MetaDataUnifyHelper.UnifyCaption).ToList();

            IBiolibraryService biolibraryService = task.DomainObjectSource.Container.GetInstance<IBiolibraryService>();
        
            HashSet<string> teRigid = SetTreeHierarchyOptions.DefaultHierarchyOptions.GetAllLables(targetEndpoint.RigidPath);

            List<string> teTaxonomy = TaxonomyHelper.ExtractTaxonomy(teRigid).ToList();

            // Taxonomy names found in the captions but absent from the rigid path taxonomy are
            // merged into it.
            if(_list.KeepTargetEndpointTaxonomy)
            {
                List<string> defaultTaxonomy = teTaxonomy;

                IEnumerable<string> taxonomyFromCaptions = TaxonomyHelper.ExtractTaxonomy(teCategories);
            
                IEnumerable<string> notInDefaultTaxonomy = taxonomyFromCaptions.Where(name => !defaultTaxonomy.Contains(name));

                teTaxonomy = TaxonomyHelper.MergeTaxonomies(defaultTaxonomy, notInDefaultTaxonomy);
            }

            if (!teTaxonomy.Any())
                return targetEndpoint;

            List<string> newTargetOrder = new List<string>(teCategories);

            Description newDescription = new Description(targetEndpoint.Description);

            // The augmented metadata is written into newDescription, a copy; the original
            // description is only read.
            biolibraryService.AugmentMetadataForSpecies(targetEndpoint.Description, teTaxonomy, newDescription);

            // The anchor is the last taxonomy entry already present in the caption order. Without
            // an anchor no levels are inserted, but the augmented description is still returned.
            string lastCaptionInOrder = teTaxonomy.LastOrDefault(t => newTargetOrder.Contains(t));

            int indexInNewOrder = lastCaptionInOrder != null ? newTargetOrder.IndexOf(lastCaptionInOrder) : -1;

            if (indexInNewOrder >= 0)
            {
                // Every insertion goes in at the anchor's index, walking backwards, so the
                // inserted entries end up in taxonomy order just ahead of the anchor. Example:
                // taxonomy [T1, T2, T3] and order [X, T3] give an anchor index of 1. T2 goes in at
                // 1, then T1 at 1, giving [X, T1, T2, T3]. Only entries missing from the order
                // that the augmented description has string metadata for are inserted.
                for (int index = teTaxonomy.Count - 2; index >= 0; index--)
                {
                    string identifier = teTaxonomy[index];

                    if (newTargetOrder.Contains(identifier) || !newDescription.StringDescription.ContainsKey(identifier))
                        continue;

                    newTargetOrder.Insert(indexInNewOrder, identifier);
                }
            }

            return new DesignationOrdered(targetEndpoint.RigidPath,newDescription,newTargetOrder);
        }
        
        /// <summary>
        /// Walks or extends the path from the master root, one level per rigid entry and then one
        /// per flexible category set. The callback fires once for each level, with the leaf flag
        /// true only on the last one. With no flexible part the last rigid node is returned, or the
        /// master root when the rigid path is also empty, and in that case no callback fires.
        /// </summary>
        private DataResultProducer CreateTreeNode(IDesignation positional, IReadOnlyCollection<IReadOnlyList<string>> orderedFlexPart, IDomainTask myTask, Action<DataResultProducer,bool> onProviderCreateUpdate)
        {

            int          numberOfCallbacks = positional.RigidPath.Count + orderedFlexPart.Count;

            int          numberOfCallbacksDone = 0;
            
            DataResultProducer keepRoot = _list.DataMasterRoot;

            for(int j = 0; j < positional.RigidPath.Count; j++)
            {
                string    rigidCategory = positional.RigidPath[j];

                // These are loop-local copies, so the factory lambda captures this iteration's
                // values.
                DataResultProducer keepRoot0 = keepRoot;

                string     def0 = rigidCategory;

                DataResultProducer keep0 = keepRoot0.GetOrAdd(rigidCategory, () => new DataResultProducerRigidPath(keepRoot0, def0,false)) as DataResultProducer;

                numberOfCallbacksDone++;

                onProviderCreateUpdate(keep0, numberOfCallbacksDone == numberOfCallbacks);

                keepRoot = keep0;
            }

            IFamilyGroup        allFamilies = null;

            DataResultProducer returnNode = null;
            if (orderedFlexPart.Count == 0)
            {
                returnNode = keepRoot;
            }
            
            foreach (IReadOnlyList<string> strCategorySet in orderedFlexPart)
            {
                DataResultProducer parentRoot = keepRoot;

                // Reset so that the fallbacks below can tell whether any category of this set
                // matched.
                keepRoot = null;

                if (positional.Description != null)
                {
                    // 1. Structure

                    foreach (string category in strCategorySet)
                    {
                        if(!positional.Description.StringDescription.TryGetValue(category,out IStringMetaData strMd))
                            continue;
                        
                        string caption = UniqueCaptions(strMd.Value);

                        // The predicate only accepts an existing child that can cover this string
                        // metadata. The break makes the first category with metadata decide the
                        // level, so the order within the set sets the priority.
                        keepRoot = (DataResultProducer) parentRoot.GetOrAdd(caption,x => x.CanCover && x.CoverStrMetaData(strMd), () => new DataResultProducerStringMetaData(parentRoot,strMd));

                        break;
                    }

                    // 2. Data

                    if (keepRoot == null)
                    {
                        foreach (string category in strCategorySet)
                        {
                            if(!positional.Description.ValueDescription.TryGetValue(category,out IDataMetaData dataMd))
                                continue;

                            // The units manager is fetched only when the first numeric level is
                            // needed, then reused.
                            if (allFamilies == null)
                                allFamilies = ((IToolboxTask) myTask).ObjectSource.UnitsManager;

                            // The caption depends on the task's format options and units.
                            string caption = UniqueCaptions(dataMd.FormatNumericMetaData(_formatOptions,allFamilies));

                            keepRoot = (DataResultProducer) parentRoot.GetOrAdd(caption, x => x.CanCover && x.CoverNumMetaData(dataMd), () => new DataResultProducerNumMetaData(parentRoot, caption, dataMd));

                            break;
                        }
                    }
                }
                
                // Reached when no category of the set has metadata, or when the designation has no
                // description. The level becomes an artificial node captioned with the undefined
                // marker followed by the set's categories joined with "/"; for example [A, B]
                // gives "A/B" after the marker.
                if (keepRoot == null)
                {
                    // Try 3 string combination
                    string combinedCateg = UniqueCaptions(string.Join("/", strCategorySet));


                    string caption = UniqueCaptions($"{ToolboxConsts.ValueUndefined} {combinedCateg}");

                    keepRoot = (DataResultProducer) parentRoot.GetOrAdd(caption, () => new DataResultProducerStringMetaData(parentRoot, new ArtificialMetaDText(combinedCateg, caption)));
                }
                numberOfCallbacksDone++;


                // Only the final level, after all rigid and flexible levels, becomes the returned
                // node.
                if (numberOfCallbacksDone == numberOfCallbacks)
                    returnNode = keepRoot;

                onProviderCreateUpdate(keepRoot, numberOfCallbacksDone == numberOfCallbacks);
            }

            return returnNode;
        }

        /// <summary>
        /// Items whose structure is not in the list are skipped. Designations whose rigid path
        /// equals the target endpoint's use the target's category order, and all others use the
        /// dynamic settings. Data is added only at the leaf, followed by onDataDone, and both may
        /// run on several threads at once.
        /// </summary>
        public void BuildProducers(IDomainTask task, IEnumerable<Tuple<IStructure,IDesignation, IDataWithId>> dataSource, Action<IStructure,IDataWithId> onDataDone)
        {
            Parallel.ForEach(dataSource, task.ParallelOptions, (strucData, loopSate) =>
            {
                // Stop prevents new iterations from starting; the current body still runs to its
                // end.
                if(task.TbToken.IsCancellationRequested)
                    loopSate.Stop();
 
                (IStructure structure, IDesignation designation, IDataWithId data) = strucData;
                
                if (!_list.ContainsChemical(structure)) 
                    return;
                
                IReadOnlyList<IReadOnlyList<string>> orderedFlexPart = _targetEndpointCategories != null && designation.RigidPath.Equals(_targetEndpointRigid) ? _targetEndpointCategories : _dynamicSettings.GetSettings(designation.RigidPath);

                CreateTreeNode(designation, orderedFlexPart, task,(producer,leaf) =>
                {
                    _newAndUpdatedProducers.TryAdd(producer.Id, producer);

                    if (!leaf)
                        return;

                    producer.AddData(structure, data);

                    onDataDone?.Invoke(structure,data);
                });
            });
        }

        /// <summary>
        /// Must follow BuildProducers, since it reads the touched producers that BuildProducers
        /// recorded. After a cancellation it returns early, leaving the result properties unset.
        /// </summary>
        public void FinalizeNodeBuild(IDomainTask task)
        {
            MarcTargetEndpointToCollectData(false);

            if (task.Token.IsCancellationRequested)
                return;
            
            // The true key holds producers that were not in the snapshot, that is, those created
            // during this build.
            ILookup<bool, DataResultProducer> collection = _newAndUpdatedProducers.Values.ToLookup(x => !_preExistingProducers.Contains(x));

            // Sorting by Id gives a stable registration order regardless of how the parallel build
            // interleaved.
            NewCreatedProducers = collection[true].OrderBy(x => x.Id).ToList();
            
            _list.RegisterProviders(NewCreatedProducers,_changes);

            HashSet<DataResultProducer> onlyUpdatedProducers = new HashSet<DataResultProducer>();

            foreach (DataResultProducer producer in _newAndUpdatedProducers.Values)
            {
                DataResultProducer parent = producer;

                while (parent != null)
                {
                    onlyUpdatedProducers.Add(producer);

                    parent = parent.Parent as DataResultProducer;

                    if (parent is DataMasterRoot)
                    {
                        break;
                    }
                }
            }

            // After this loop the snapshot holds only nodes that existed before the build, and the
            // updated set excludes new nodes.
            foreach (DataResultProducer newProducer in NewCreatedProducers)
            {
                _preExistingProducers.Remove(newProducer);

                onlyUpdatedProducers.Remove(newProducer);
            }

            // Predefined endpoints are never deleted; they are always included in the change
            // record below.
            ILookup<bool, DataResultProducer> tmpCollection = _preExistingProducers.ToLookup(x => x is ITreeNodePredefinedEndpoint);

            List<DataResultProducer> predefEndpoints = tmpCollection[true].ToList();

            List<DataResultProducer> userDefinedEndpoints = tmpCollection[false].ToList();

            if (_deleteNotUsedNodes)
            {
                // Deletion candidates are pre-existing user-defined nodes that were not touched in
                // this build.
                userDefinedEndpoints.RemoveAll(onlyUpdatedProducers.Contains);

                _list.UnRegisterProducers(userDefinedEndpoints,_changes);

                DeletedProducers = userDefinedEndpoints.ToList();
            }
            else
                DeletedProducers = new List<DataResultProducer>();

            // Taken before the union, so UpdatedProducers leaves out predefined endpoints that
            // were not touched, while the change record includes them.
            UpdatedProducers = onlyUpdatedProducers.ToList();

            onlyUpdatedProducers.UnionWith(predefEndpoints);

            // When _changes is null no change is recorded here, although the register and
            // unregister calls still receive null.
            _changes?.AddChange(_list,new TreeNodeUpdateChange(onlyUpdatedProducers));

            _list.InheritHiddenNodes();

            _list.UpdateNodeStatistics(task,_changes);
        }
        
        /// <summary>
        /// Set only by FinalizeNodeBuild; it stays null until that method runs past its
        /// cancellation check.
        /// </summary>
        public IReadOnlyList<DataResultProducer> NewCreatedProducers { get; private set; }
        public IReadOnlyList<DataResultProducer> UpdatedProducers    { get; private set; }
        
        public IReadOnlyList<DataResultProducer> DeletedProducers    { get; private set; }
    }
}
