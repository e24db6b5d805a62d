using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.MolGraph.Smart.SubSearch;

namespace RENDALOR.MolGraph.Smart.SearchNodes
{
    /// <summary>
    /// Node of alternative fragments (items), each allowed the number of uses its Set gives, with limits on how many
    /// items and how many uses in all; an atom matches when an item's first atom maps on it.
    /// </summary>
    public class ItemsNode : RNode
    {
        public ItemsNode(IEnumerable<RSmart> items) : base(ChemicalElement.X, SmartAtomAromacity.Any)
        {
            Items = items.ToList();
            NotCountedItems = new HashSet<int>();
            NotCountedTotal = new HashSet<int>();
            UsedItemsCount = new RepeatSet(true);
            UsedTotalCount = new RepeatSet(true);
        }

        public ItemsNode(ItemsNode node) : base(node)
        {
            Items = node.Items;
            NotCountedItems = node.NotCountedItems;
            NotCountedTotal = node.NotCountedTotal;
            UsedItemsCount = node.UsedItemsCount;
            UsedTotalCount = node.UsedTotalCount;
        }

        /// <summary> The alternative fragments. </summary>
        public List<RSmart> Items { get; }

        /// <summary> Items (from 1) not counted among the used items. </summary>
        public HashSet<int> NotCountedItems { get; }

        /// <summary> Items (from 1) whose uses are not counted in the total. </summary>
        public HashSet<int> NotCountedTotal { get; }

        /// <summary> Allowed number of different items used. </summary>
        public RepeatSet UsedItemsCount { get; set; }

        /// <summary> Allowed number of uses in all. </summary>
        public RepeatSet UsedTotalCount { get; set; }

        public override bool CanMatch(IAtom other)
        {
            return CanMatch(other, SearchTarget);
        }

        public override bool CanMatch(IAtom other, IAtomsGraph<IConnectedAtom> target)
        {
            var atom = other as IConnectedAtom;
            if (target == null || atom == null)
                return false;
            return Items.Any(item => item.Count > 0 && FragmentSearch.Search(item, target, null, null, null, atom));
        }

        public override IEditableConnectedAtom CloneAtom()
        {
            return new ItemsNode(this);
        }
    }
}
