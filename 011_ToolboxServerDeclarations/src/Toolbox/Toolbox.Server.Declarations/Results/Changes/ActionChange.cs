/*
 * Defines the undoable changes that one action makes to result lists, and the per-action
 * collection that gathers them. Each change can revert or reapply itself against a list, recording
 * what it did into another ActionChanges. Each change can also turn itself into a transport form.
 * ActionChanges keys its changes by list and, in GetTransportChanges, prunes and merges them per
 * list into the transport buckets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Results.Changes.List;
using RENDALOR.Toolbox.Server.Declarations.Results.Changes.TreeNodes;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.Endpoint;
using Toolbox.General.Helper;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Changes
{
    /// <summary>
    /// Each subclass implements undo (Revert), redo (ReApply) and conversion to a transport change
    /// for the list it is stored under.
    /// </summary>
    public abstract class ActionChange
    {
        private static int _changeId = 0;

        /// <summary>
        /// The counter is shared by every subclass, and Interlocked makes ids unique across
        /// threads; the first change created in the process gets 1.
        /// </summary>
        public readonly int Id = Interlocked.Increment(ref _changeId);

        public abstract void Revert(AbstractListContainer list, IDomainTask task, ActionChanges revertChanges);

        public abstract void ReApply(AbstractListContainer list, IDomainTask task, ActionChanges reApplyChanges);

        public abstract AbstractTransportChange ToTransportChange(AbstractListContainer list);

        protected abstract string GetDisplayInfo();

        public override string ToString() => GetDisplayInfo();

    }

    /// <summary>
    /// Carries a change type and object info only into its transport form; Revert and ReApply leave
    /// the list and both change sets untouched.
    /// </summary>
    public class ObjectChange : ActionChange
    {
        private readonly ObjectChangeType _changeType;
        private readonly ToolboxObjectInfo _objectInfo;

        protected override string GetDisplayInfo() => $"ID={Id}, ObjectChange. Object={_objectInfo}, ChangeType={_changeType}";

        public ObjectChange(ObjectChangeType changeType, ToolboxObjectInfo objectInfo)
        {
            _changeType = changeType;
            _objectInfo = objectInfo;
        }

        public override void Revert(AbstractListContainer list, IDomainTask task, ActionChanges revertChanges)
        {

        }

        public override void ReApply(AbstractListContainer list, IDomainTask task, ActionChanges reApplyChanges)
        {

        }

        public override AbstractTransportChange ToTransportChange(AbstractListContainer list)
        {
            return new ObjectTransportChange(_changeType, _objectInfo);
        }
    }

    /// <summary>
    /// Exists only for transport: undoing or redoing it throws InvalidOperationException.
    /// </summary>
    public class SetTargetEndpointChange : ActionChange
    {
        protected override string GetDisplayInfo() => $"ID={Id}, SetTargetEndpoint";


        public override void Revert(AbstractListContainer list, IDomainTask task, ActionChanges revertChanges)
        {
            throw new System.InvalidOperationException($"{this.GetType().Name} cannot Revert changes");
        }

        public override void ReApply(AbstractListContainer list, IDomainTask task, ActionChanges reApplyChanges)
        {
            throw new System.InvalidOperationException($"{this.GetType().Name} cannot ReApply changes");
        }

        public override AbstractTransportChange ToTransportChange(AbstractListContainer list)
        {
            if (!(list is StructureList sl))
                throw new System.InvalidOperationException("Set target endpoint change of not StructureList?");

            // With no target endpoint node, the transport carries id -1 and an empty reference
            // string.
            int id = sl.TargetEndpointNode?.Id ?? -1;
            var refs = sl.TargetEndpointNode?.ToREF17() ?? string.Empty;
            
            return new SetTargetEndpointTransportChange(id, refs);
        }
    }

    public abstract class ActionChanges
    {
        /// <summary>
        /// Holds the per-action change log as lists keyed by list container.
        /// </summary>
        protected readonly object LockObject = new object();


        public abstract string Caption { get; }

        protected TransportActionChanges GetTransportChanges(RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.IServerActionInfo transporter)
        {
            List<TransportBucketChanges> transportChanges = new List<TransportBucketChanges>();

            // Lists are walked in ascending Id order, which the added-child skip below relies on:
            // a child is skipped only when its parent sorts earlier.
            List<KeyValuePair<AbstractListContainer, List<ActionChange>>> orderecChanges = _changesDictionary.OrderBy(kv => kv.Key.Id).ToList();

            var lastParentRemove = new HashSet<AbstractListContainer>();

            foreach (var kv in orderecChanges)
            {
                var list = kv.Key;
                List<ActionChange> lst = kv.Value.ToList();

                // The type checks are exact, so subclasses of ListRemoveChange or ListAddChange do
                // not count. A removed list sends only its removal, and an added list sends only
                // its addition.
                bool parentRemoved = lst.Any(c => c.GetType() == typeof(ListRemoveChange));
                if (parentRemoved)
                    lst.RemoveAll(c => c.GetType() != typeof(ListRemoveChange));
                else
                {
                    bool parentAdded = lst.Any(c => c.GetType() == typeof(ListAddChange));
                    if (parentAdded)
                    {
                        // The list joins lastParentRemove here, so any later child of it is
                        // skipped. For example, lists 3 and 7 are both added and 7's parent is 3:
                        // then only 3's bucket is sent.
                        lastParentRemove.Add(list);
                        if (lastParentRemove.Contains(list.ParentList))
                            continue; //Don't save change about added list when parent added too
                        lst.RemoveAll(c => c.GetType() != typeof(ListAddChange));
                    }
                }

                var lst1 = new List<AbstractTransportChange>();
                foreach (var c in lst)
                {
                    // Transport conversions that return null are dropped.
                    var change = c.ToTransportChange(list);
                    if (change != null)
                        lst1.Add(change);
                }

                if (lst1.Count == 0)
                    continue;

                // Nodes added or deleted in this bucket need no separate update. If nodes 5 and 6
                // are added and an update covers 5 and 7, the update keeps only 7. An update left
                // empty is removed.
                var newNodes = new HashSet<int>();
                foreach (var c in lst1)
                {
                    if (c is TreeNodesAddTransportChange add)
                        newNodes.UnionWith(add.NewNodes.Select(n => n.Id));
                }
                var delNodes = new HashSet<int>();
                foreach (var c in lst1)
                {
                    if (c is TreeNodesDeleteTransportChange del)
                        delNodes.UnionWith(del.DeletedNodeIds);
                }

                foreach (var c in lst1)
                {
                    if (c is TreeNodesUpdateTransportChange update)
                        update.UpdatedNodes.RemoveAll(
                            n => delNodes.Contains(n.Id) || newNodes.Contains(n.Id));
                }

                lst1.RemoveAll(c =>
                    c is TreeNodesUpdateTransportChange update &&
                    !update.UpdatedNodes.Any());

                if (lst1.Count == 0)
                    continue;

                // The bucket is keyed by the owner document's Id, or by the list's own Id when the
                // list has no owner document.
                var change1 = new TransportBucketChanges(
                    Caption,
                    list.OwnerDocument?.Id ?? list.Id,
                    list.Id,
                    lst1
                );

                transportChanges.Add(change1);

            }

            var changes = new TransportActionChanges(transportChanges);

            return changes;
        }

        public void ClearChanges()
        {
            _changesDictionary.Clear();
        }

        /// <summary>
        /// GetOrAdd allocates a fresh empty list on every call, even when one is already stored.
        /// The stored list is locked while appending so that concurrent adds to the same list do
        /// not interleave.
        /// </summary>
        public void AddChange(AbstractListContainer list, ActionChange change)
        {
            List<ActionChange> listChanges = _changesDictionary.GetOrAdd(list, new List<ActionChange>());

            lock (listChanges)
            {
                listChanges.Add(change);
            }
        }

        private readonly System.Collections.Concurrent.ConcurrentDictionary<AbstractListContainer, List<ActionChange>> _changesDictionary = new System.Collections.Concurrent.ConcurrentDictionary<AbstractListContainer, List<ActionChange>>();

        /// <summary>
        /// Flattens a snapshot of the log into (list, change) pairs; AddChanges can feed these back
        /// to append them to another log.
        /// </summary>
        public IReadOnlyList<Tuple<AbstractListContainer, ActionChange>> DoneChanges()
        {
            var changes = new List<Tuple<AbstractListContainer, ActionChange>>();
            var items = _changesDictionary.ToArray();
            foreach (var pair in items)
            {
                var actionChanes = pair.Value.ToArray();
                changes.AddRange(actionChanes.Select(actionChange => Tuple.Create(pair.Key, actionChange)));
            }

            return changes;
        }

        public void AddChanges(IEnumerable<Tuple<AbstractListContainer, ActionChange>> changes)
        {
            foreach (var (list, change) in changes)
            {
                AddChange(list, change);
            }
        }
    }
}
