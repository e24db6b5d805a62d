/*
 * Records the removal of tree-node providers from a structure list by running the inherited add
 * change in reverse. Reverting it re-registers the providers and re-attaches them to their
 * parents. Reapplying it unregisters them. Its transport form lists the removed nodes together
 * with their captions joined by semicolons.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders;
using Toolbox.General.EndpointTree;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Changes.TreeNodes
{
    public class TreeNodesRemoveChange : TreeNodesAddChange
    {
        protected override string GetDisplayInfo() => $"ID={Id}, TreeNodeRemove(count={Providers.Count}; {string.Join(";", Providers.Select(p => p.Caption))}";

        public TreeNodesRemoveChange(IEnumerable<ResultProvider> deletedProviders)
            : base(deletedProviders)
        {

        }

        /// <summary>
        /// Undoing a removal runs the add change's ReApply, so a list that is not a StructureList
        /// throws here.
        /// </summary>
        public override void Revert(AbstractListContainer list, IDomainTask task, ActionChanges revertChanges)
        {
            base.ReApply(list, task, revertChanges);
        }

        /// <summary>
        /// Redoing a removal runs the add change's Revert, which unregisters the providers through
        /// reApplyChanges.
        /// </summary>
        public override void ReApply(AbstractListContainer list, IDomainTask task, ActionChanges reApplyChanges)
        {
            base.Revert(list, task, reApplyChanges);
        }

        public override AbstractTransportChange ToTransportChange(AbstractListContainer list)
        {
            // For captions "A" and "B", names becomes "A;B".
            var names = string.Join(";", Providers.Select(p => p.Caption));

            return new TreeNodesDeleteTransportChange(Providers.Cast<ITreeNode>(), names);

        }
    }
}
