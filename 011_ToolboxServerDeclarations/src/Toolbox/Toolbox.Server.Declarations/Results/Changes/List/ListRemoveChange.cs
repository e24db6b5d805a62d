/*
 * Represents deleting a structure list. The deletion happens in the constructor itself. Undoing it
 * records a ListAddChange. Redoing it deletes the list again and records itself. Its transport
 * form sends the list's Id and caption.
 */
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Results.Changes.TreeNodes;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Changes.List
{
    public class ListRemoveChange : ListAddChange
    {
        protected override string GetDisplayInfo() => $"ID={Id}, ListRemoveChange {TheList}";

        /// <summary>
        /// The base constructor runs before the type check, so a list that is not a StructureList
        /// throws only after the base change is built. An orphan list is removed from its owner
        /// document's orphans; any other list is detached from its parent.
        /// </summary>
        public ListRemoveChange(AbstractListContainer list)
            :base(list)
        {
            if (!(list is StructureList sl))
                throw new System.InvalidOperationException("ListRemoveChange but not StructureList");

            if (sl.IsOrphan)
                sl.OwnerDocument.RemoveOrphanLit(sl);
            else
                list.ParentList.DeleteChildList(sl);
        }

        public override void Revert(
            AbstractListContainer list,
            IDomainTask task,
            ActionChanges revertChanges
        )
        {
            // This method does not reattach the list here; it only records a ListAddChange built
            // with the task.
            revertChanges.AddChange(list, new ListAddChange(list, task));
        }

        public override void ReApply(
            AbstractListContainer list,
            IDomainTask task,
            ActionChanges reApplyChanges
        )
        {
            if (list is StructureList sl && sl.IsOrphan)
                sl.OwnerDocument.RemoveOrphanLit(sl);
            else
                list.ParentList.DeleteChildList(list as StructureList);
            // The same instance is recorded again, so a redone removal keeps its Id.
            reApplyChanges.AddChange(list, this);
        }

        public override AbstractTransportChange ToTransportChange(AbstractListContainer list)
        {
            return new ListDeleteTransportChange(list.Id, list.Caption);
        }
    }
}
