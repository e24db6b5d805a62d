/*
 * Records that a structure list was attached to its parent list. The public constructor makes the
 * attachment and then analyzes the list, while the protected one only checks the list and keeps
 * it. Undo registers a removal change for the list. Redo attaches the list to its parent again and
 * registers this same change, which requires the parent link to still be set.
 */
using System;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.CS.Declarations.Results;

// ReSharper disable once CheckNamespace

namespace RENDALOR.Toolbox.Server.Declarations.Results.Changes.List
{
    public class ListAddChange : ListChange
    {
        protected readonly StructureList TheList;

        protected override string GetDisplayInfo()
        {
            return string.Format("ID={0}, ListAddChange {1}", Id, TheList);
        }

        /// <summary>
        /// Does not detach the list here; it only queues a ListRemoveChange, leaving the removal to
        /// whatever processes the revert changes.
        /// </summary>
        public override void Revert(AbstractListContainer list, IDomainTask task, ActionChanges revertChanges)
        {
            revertChanges.AddChange(list, new ListRemoveChange(list));
        }

        /// <summary>
        /// Re-attaches through ParentList, and the protected constructor ensured that link was set
        /// when the change was built.
        /// </summary>
        public override void ReApply(AbstractListContainer list, IDomainTask task, ActionChanges reApplyChanges)
        {
            list.ParentList.AddChildList(list as StructureList);
            reApplyChanges.AddChange(list, this);
        }

        /// <summary>
        /// The chained constructor runs first, so its type and parent checks happen before the list
        /// is attached and analyzed.
        /// </summary>
        public ListAddChange(AbstractListContainer list, IDomainTask task)
            : this(list)
        {
            StructureList slist = list as StructureList;
            if (slist == null)
                throw new InvalidOperationException("ListAddChange but not StructureList");
            list.ParentList.AddChildList(slist);
            ChemListHelper.AnalyzeChemicalList(slist, task);
        }

        protected ListAddChange(AbstractListContainer list)
        {
            StructureList slist = list as StructureList;
            if (slist == null)
                throw new InvalidOperationException("ListAddChange but not StructureList");
            TheList = slist;
            if (slist.ParentList == null)
                throw new InvalidOperationException("List parent is not set. Cannot revert changes");
        }

        public override AbstractTransportChange ToTransportChange(AbstractListContainer list)
        {
            StructureList slist = list as StructureList;
            if (slist == null)
                throw new InvalidOperationException("ListAdd change but not StructureList");
            // The whole list is converted with a fixed flag value cast to ListChangeEnum.
            return new ListAddTransportChange(slist.ToTransportList((ListChangeEnum)511));
        }
    }
}
