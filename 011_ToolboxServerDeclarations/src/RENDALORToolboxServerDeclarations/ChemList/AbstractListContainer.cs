/*
 * Keeps child structure lists in a dictionary keyed by id, with soft deletion and later purging.
 * Deleting a child only stamps its DeleteTime. The child stays in the dictionary but is skipped by
 * ChildLists and tree walks. RemoveDeletedList later removes lists deleted longer ago than a
 * keep-alive span and clears them. The dictionary is guarded by locking on itself, and recursive
 * searches run on a snapshot taken under that lock. Ids come from a static counter shared by all
 * containers, and a second static counter tracks instances not yet finalized.
 */
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using Toolbox.General.ChemicalList;
using System;


namespace RENDALOR.Toolbox.Server.Declarations.ChemList
{
    public class AbstractListContainer
    {
        /// <summary>
        /// DateTime.MaxValue marks a live list; any other DeleteTime means deleted, and
        /// AddChildList sets it back to MaxValue.
        /// </summary>
        public bool IsDeleted => DeleteTime != DateTime.MaxValue;

        public string Caption
        {
            get { return CreateOptions.ListCaption; }
            set { CreateOptions.ListCaption = value; }
        }

        public IListCreationOptions CreateOptions => CreateOptionsObject;
        
        public GeneralChemicalGroup CreateOptionsObject { get; }

        public ChemListType ListType => CreateOptions.ListType;

        /// <summary>
        /// Builds a new list under the lock, so callers can enumerate it while other threads add or
        /// delete; deleted children are left out.
        /// </summary>
        public IReadOnlyList<StructureList> ChildLists
        {
            get
            {
                lock (_chemLists)
                {
                    return _chemLists.Values.Where(lst => !lst.IsDeleted).ToList();
                }
            }
        }

        /// <summary>
        /// Checks direct children first, including soft-deleted ones still in the dictionary, then
        /// searches each child's subtree depth-first. The recursive part runs on a snapshot after
        /// the lock is released, so no lock on this container is held while descendants take
        /// theirs.
        /// </summary>
        public virtual StructureList FindChemicalList(int listId)
        {
            List<StructureList> all;
            lock (_chemLists)
            {
                StructureList lst;
                if (_chemLists.TryGetValue(listId, out lst))
                    return lst;

                all = _chemLists.Values.ToList();
            }

            foreach (var list in all)
            {
                var result = list.FindChemicalList(listId);
                if (result != null)
                    return result;
            }

            return null;
        }

        #region Id generation

        public readonly AbstractListContainer ParentList;

        private static int _listIdGenerator;
        private static int _activeListsCount;

        /// <summary>
        /// The first id handed out is 1; both counters are static, so ids are unique across all
        /// containers in the process, not per document.
        /// </summary>
        private static int GetNewListId()
        {
            Interlocked.Increment(ref _activeListsCount);
            return Interlocked.Increment(ref _listIdGenerator);
        }

        public static int GetCreatedLists()
        {
            return _listIdGenerator;
        }

        /// <summary>
        /// Counts containers constructed minus those finalized, so it stays high until the garbage
        /// collector runs their finalizers.
        /// </summary>
        public static int GetActiveLists()
        {
            return _activeListsCount;
        }

        public readonly Document OwnerDocument;

        public int Id { get; }

        #endregion

        
        public IReadOnlyList<StructureList> GetAllChildListsInTree()
        {
            var list = new List<StructureList>();
            CollectAllListInTree(list);
            if(this is StructureList)
                list.Remove((StructureList)this);

            return list;
        }

        public IReadOnlyList<StructureList> GetAllListsInTree()
        {
            var list = new List<StructureList>();
            CollectAllListInTree(list);

            return list;
        }

        /// <summary>
        /// Pre-order walk that adds this container before its live children; a deleted container
        /// contributes nothing, and neither does its subtree, even its live descendants.
        /// </summary>
        void CollectAllListInTree(ICollection<StructureList> collection)
        {
            if (IsDeleted)
                return;

            if (this is StructureList)
                collection.Add((StructureList)this);

            foreach (var chemicalList in ChildLists)
            {
                chemicalList.CollectAllListInTree(collection);
            }
        }

        private readonly Dictionary<int, StructureList> _chemLists = new Dictionary<int, StructureList>();

        public DateTime DeleteTime = DateTime.MaxValue;


        protected AbstractListContainer(GeneralChemicalGroup createOptions,
            Document ownerDocument, AbstractListContainer parentList)
        {
            Id = GetNewListId();
            OwnerDocument = ownerDocument;
            CreateOptionsObject = createOptions;
            // A list created without an explicit parent gets the owner document as its parent,
            // which is itself an AbstractListContainer.
            ParentList = parentList ?? ownerDocument;
        }

        ~AbstractListContainer()
        {
            Interlocked.Decrement(ref _activeListsCount);
        }

        /// <summary>
        /// Re-adding an id that is already present succeeds only if that child is soft-deleted, and
        /// resetting DeleteTime makes it live again; a live duplicate throws ArgumentException.
        /// </summary>
        public virtual void AddChildList(StructureList childList)
        {
            lock (_chemLists)
            {
                if (_chemLists.ContainsKey(childList.Id))
                {
                    if (!childList.IsDeleted)
                        throw new ArgumentException(string.Format("Chemical list with Id={0} already exists in {1}",
                            childList.Id, Caption));
                }
                else
                {
                    _chemLists.Add(childList.Id, childList);
                }
                childList.DeleteTime = DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Only marks the child; it stays in the dictionary until RemoveDeletedList purges it. An
        /// unknown child or one already deleted throws ArgumentException.
        /// </summary>
        public virtual void DeleteChildList(StructureList childList)
        {
            lock (_chemLists)
            {
                StructureList lst;
                if (!_chemLists.TryGetValue(childList.Id, out lst))
                    throw new ArgumentException(string.Format("Chemical list \"{0}\" not found in \"{1}\"", childList,
                        this));
            }

            if (childList.IsDeleted)
                throw new ArgumentException(string.Format("Chemical list \"{0}\" already deleted", childList));

            childList.DeleteTime = DateTime.Now;
        }

        /// <summary>
        /// Returns how many lists were purged in this subtree, purging inside each child before
        /// deciding on the child itself. Example: time 12:10, DeleteTime 12:00 and keepLiveTime 5
        /// minutes give 10 minutes, which exceeds 5, so the list is removed and cleared; with a
        /// 10-minute keepLiveTime it stays. The loop runs over a copy of the values so entries can
        /// be removed during it.
        /// </summary>
        public virtual int RemoveDeletedList(DateTime time, TimeSpan keepLiveTime)
        {
            var cnt = 0;
            lock (_chemLists)
            {
                foreach (var list in _chemLists.Values.ToList())
                {
                    cnt += list.RemoveDeletedList(time, keepLiveTime);
                    if(!list.IsDeleted || time - list.DeleteTime <= keepLiveTime)
                        continue;

                    _chemLists.Remove(list.Id);
                    cnt++;
                    list.Clear();
                }
            }

            return cnt;
        }

        /// <summary>
        /// Clears each child's own subtree recursively before emptying this dictionary.
        /// </summary>
        public virtual void Clear()
        {
            lock (_chemLists)
            {
                foreach (var list in _chemLists.Values)
                {
                    list.Clear();
                }
                _chemLists.Clear();
            }
        }
    }
}
