/*
 * Records a caption change on a list. Undoing it restores the old caption and records the inverse
 * rename. Redoing it sets the new caption and records itself. Its transport form sends the new
 * name with the list's Id.
 */
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Results.Changes.TreeNodes;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Changes.List
{
    public class ListRenameChange : ListChange
    {
        private readonly string _oldName;
        private readonly string _newName;

        protected override string GetDisplayInfo() => $"ID={Id}, ListRenameChange. OldName={_oldName}, NewName={_newName}";

        public ListRenameChange(string oldName, string newName)
        {
            _oldName = oldName;
            _newName = newName;
        }

        public override void Revert(
            AbstractListContainer list,
            IDomainTask task,
            ActionChanges revertChanges
        )
        {
            list.Caption = _oldName;
            // Renaming "A" to "B" and then reverting sets "A" and records a rename from "B" to
            // "A". That change's transport then sends "A".
            revertChanges.AddChange(list, new ListRenameChange(_newName, _oldName));
        }

        public override void ReApply(
            AbstractListContainer list,
            IDomainTask task,
            ActionChanges reApplyChanges
        )
        {
            list.Caption = _newName;
            reApplyChanges.AddChange(list, this);
        }

        public override AbstractTransportChange ToTransportChange(AbstractListContainer list)
        {
            // Only the target name is sent; the old name never leaves the server.
            return new ListRenameTransportChange(_newName, list.Id);
        }
    }
}
