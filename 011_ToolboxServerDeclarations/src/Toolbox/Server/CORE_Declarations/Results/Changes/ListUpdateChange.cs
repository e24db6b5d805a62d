/*
 * Records an update to a structure list, naming what was updated with a ListChangeEnum value.
 * Building the change clears the list's HelpersChecked flag and re-runs the chemical list
 * analysis. Undo and redo each register this same change again instead of restoring earlier state,
 * or do nothing when doRevertAndReApply is false. For transport, the list is converted with the
 * stored update kind.
 */
using System;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders;
using RENDALOR.Toolbox.CS.Declarations.Results;

// ReSharper disable once CheckNamespace

namespace RENDALOR.Toolbox.Server.Declarations.Results.Changes.List
{
    public class ListUpdateChange : ListChange
    {
        private readonly ListChangeEnum _updateWhat;
        private readonly bool _doRevertAndReApply;

        protected override string GetDisplayInfo()
        {
            return string.Format("ID={0}, ListUpdateChange: ", Id) + _updateWhat;
        }

        public ListUpdateChange(StructureList list, ListChangeEnum updateWhat, IDomainTask task, bool doRevertAndReApply = true)
        {
            _updateWhat = updateWhat;
            _doRevertAndReApply = doRevertAndReApply;
            // Cleared right before AnalyzeChemicalList, so the analysis starts with HelpersChecked
            // unset.
            list.HelpersChecked = false;
            ChemListHelper.AnalyzeChemicalList(list, task);
        }

        /// <summary>
        /// No earlier state is kept, so undo re-registers this same change, and the list's current
        /// state is sent again through ToTransportChange.
        /// </summary>
        public override void Revert(AbstractListContainer list, IDomainTask task, ActionChanges revertChanges)
        {
            if(_doRevertAndReApply)
                revertChanges.AddChange(list, this);
        }

        public override void ReApply(AbstractListContainer list, IDomainTask task, ActionChanges reApplyChanges)
        {
            if (_doRevertAndReApply)
                reApplyChanges.AddChange(list, this);
        }

        public override AbstractTransportChange ToTransportChange(AbstractListContainer list)
        {
            StructureList slist = list as StructureList;
            if (slist == null)
                throw new InvalidOperationException("ListUpdate change but not StructureList");

            return new ListUpdateTransportChange(slist.ToTransportList(_updateWhat), _updateWhat);
        }
    }
}
