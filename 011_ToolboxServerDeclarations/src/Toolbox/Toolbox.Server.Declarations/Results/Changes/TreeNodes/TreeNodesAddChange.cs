/*
 * Records tree nodes added to a structure list. Undoing unregisters the providers from the list.
 * Redoing registers them again and re-attaches each node to its parent. Both directions pass the
 * target change set on to the list's own methods. The transport form converts the nodes in
 * parallel, sharing one node transporter.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Changes.TreeNodes
{
    public class TreeNodesAddChange : TreeNodeUpdateChange
    {
        public TreeNodesAddChange(IEnumerable<ResultProvider> addedProviders)
            : base(addedProviders)
        {
        }

        public TreeNodesAddChange(ResultProvider addedProvider)
            : this(new[] { addedProvider })
        {
        }

        protected override string GetDisplayInfo() => $"ID={Id}, TreeNodeAdd(count={Providers.Count}; {string.Join(";", Providers.Select(p => p.Caption))}";

        public override void Revert(
            AbstractListContainer list,
            IDomainTask task,
            ActionChanges revertChanges
        )
        {
            // Only a StructureList can hold these providers, so any other list throws before
            // anything is changed.
            if (!(list is StructureList sl))
                throw new System.InvalidOperationException("TreeNodesAddChange but not StructureList");

            sl.UnRegisterProducers(Providers, revertChanges);
        }

        public override void ReApply(
            AbstractListContainer list,
            IDomainTask task,
            ActionChanges reApplyChanges
        )
        {
            if (!(list is StructureList sl))
                throw new System.InvalidOperationException("TreeNodesAddChange but not StructureList");

            // Registration comes first; afterwards each node is re-attached under its parent.
            // Nodes whose Parent is null are skipped.
            sl.RegisterProviders(Providers, reApplyChanges);

            foreach (var node in Providers)
                node.Parent?.AddChildNode(node);
        }

        public override AbstractTransportChange ToTransportChange(AbstractListContainer list)
        {
            var nodeTransporter = new TreeNodeTransporter();

            // A ConcurrentBag takes the parallel results, so the order of nodes in it need not
            // match the order of Providers.
            var container = new ConcurrentBag<TreeNodeTransportAbstract>();

            Parallel.ForEach(
                Providers,
                n =>
                {
                    container.Add(n.ToTransportNode(list, nodeTransporter));
                });

            // The shared transporter is passed along with the converted nodes.
            return new TreeNodesAddTransportChange(container, nodeTransporter);

        }
    }
}
