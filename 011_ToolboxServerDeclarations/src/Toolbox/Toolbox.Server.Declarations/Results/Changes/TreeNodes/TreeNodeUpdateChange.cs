/*
 * Records that some tree nodes changed state. Undo and redo both simply re-record the same change.
 * Its transport form reads each node's Id, statistics and flags at the moment of conversion.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Changes.TreeNodes
{
    public class TreeNodeUpdateChange : TreeNodeChange
    {
        public TreeNodeUpdateChange(IEnumerable<ResultProvider> updatedProviders)
            : base(updatedProviders)
        {

        }

        /// <summary>
        /// Wraps a single provider in a one-element array.
        /// </summary>
        public TreeNodeUpdateChange(ResultProvider updatedProvider)
            : this(new[] { updatedProvider })
        {
        }

        protected override string GetDisplayInfo() => $"ID={Id}, TreeNodeUpdate(count={Providers.Count}; {string.Join(";", Providers.Select(p => p.Caption))}";

        public override void Revert(AbstractListContainer list, IDomainTask task, ActionChanges revertChanges)
        {
            // An update is carried the same way in both directions, so the same instance is added
            // to the target change set.
            revertChanges.AddChange(list, this);
        }

        public override void ReApply(AbstractListContainer list, IDomainTask task, ActionChanges reApplyChanges)
        {
            reApplyChanges.AddChange(list, this);
        }

        public override AbstractTransportChange ToTransportChange(AbstractListContainer list)
        {
            // Statistics are computed against the list at conversion time, so they reflect the
            // list's state when transport is built, not when the change was recorded.
            var updated = Providers
                .Select(node => new NodeUpdate(node.Id, node.GetNodeStatistic(list), node.Flags))
                .ToList();

            return new TreeNodesUpdateTransportChange(updated);
        }
    }
}
