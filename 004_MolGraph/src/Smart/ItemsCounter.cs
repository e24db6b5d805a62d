using System.Linq;
using RENDALOR.MolGraph.Smart.SearchNodes;

namespace RENDALOR.MolGraph.Smart.SubSearch {
    /// <summary>
    /// Item counter utility to count items in smart expression
    /// </summary>
    public class ItemsCounter {
        /// <summary>
        /// Items counts
        /// </summary>
        public readonly int[] ItemsCounts;

        private readonly ItemsNode _countedNode;
        /// <summary>
        /// Text creation mode
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            // Format is status, used/total items, individual count, then per-item counts; '!'
            // marks an item left out of UsedItems, '/' one left out of the total, e.g. "OK
            // UsedItems=2/3[Individuals=1]: 1,/2,0".
            string res = $"{(Satisfied() ? "OK" : "NotOK")} UsedItems={UsedItems}/{ItemsCounts.Length}[Individuals={TotalUsedItemsCount}]: ";
            for (int idx = 0; idx < ItemsCounts.Length; idx++) {
                string r = ItemsCounts[idx].ToString();
                // Item numbers in NotCountedItems and NotCountedTotal are 1-based, hence idx + 1.
                if (_countedNode.NotCountedItems.Contains(idx + 1))
                    r = "!" + r;
                if (_countedNode.NotCountedTotal.Contains(idx + 1))
                    r = "/" + r;
                if (idx > 0)
                    res += ",";
                res += r;
            }
            return res;
        }

        /// <summary>
        /// Create new items counter for provided smarts node
        /// </summary>
        /// <param name="node">provided smarts node</param>
        public ItemsCounter(ItemsNode node) {
            // One counter per item, all starting at zero.
            ItemsCounts = new int[node.Items.Count];
            _countedNode = node;
        }

        /// <summary>
        /// Gets total users items count
        /// </summary>
        public int TotalUsedItemsCount {
            get {
                int allcount = 0;
                for (int i = 0; i < ItemsCounts.Length; i++) {
                    // Sums the matches of every item not excluded from the total; e.g. counts
                    // 1,2,0 with item 2 excluded gives 1.
                    if (!_countedNode.NotCountedTotal.Contains(i + 1))
                        allcount += ItemsCounts[i];
                }
                return allcount;
            }
        }

        /// <summary>
        /// Gets used items count
        /// </summary>
        public int UsedItems {
            get {
                int usedItems = 0;
                for (int i = 0; i < ItemsCounts.Length; i++) {
                    // Counts distinct items with at least one match, not the matches themselves.
                    if (ItemsCounts[i] > 0 && !_countedNode.NotCountedItems.Contains(i + 1))
                        usedItems++;
                }
                return usedItems;
            }
        }

        /// <summary>
        /// Verify if expression can use more items .g. :["CNO]1[CNO]1[CNO]1[CNO]1 -> used items is 4
        /// </summary>
        /// <returns>true if more items can be used</returns>
        public bool CanUseMore() {
            // Both limits must still allow one more, compared strictly below Max.
            return UsedItems < _countedNode.UsedItemsCount.Max && TotalUsedItemsCount < _countedNode.UsedTotalCount.Max;
        }

        /// <summary>
        /// Use current item
        /// </summary>
        /// <param name="itemIndex">item index to use</param>
        public void UseItem(int itemIndex) {
            // No limit is enforced here; CanUseMore(itemIndex) holds the per-item bound.
            ItemsCounts[itemIndex]++;
        }

        /// <summary>
        /// Unuse current item
        /// </summary>
        /// <param name="itemIndex">item index to unuse</param>
        public void UnUseItem(int itemIndex) {
            ItemsCounts[itemIndex]--;
        }

        /// <summary>
        /// Verify if expression can use more items .g. [C,N,O,S]2 -> maximum item capacity of item 2
        /// </summary>
        /// <param name="itemIndex">item index to verify</param>
        /// <returns></returns>
        public bool CanUseMore(int itemIndex) {
            return _countedNode.Items[itemIndex].Set.Max > ItemsCounts[itemIndex];
        }

        /// <summary>
        /// Verify if all items satisfied
        /// </summary>
        /// <returns>true if satisfied</returns>
        public bool Satisfied() {
            // AllPossible limits are skipped without computing the totals.
            if (!_countedNode.UsedTotalCount.AllPossible) {
                int allcount = TotalUsedItemsCount;
                if (!_countedNode.UsedTotalCount.Satisfied(allcount)) return false;
            }

            if (!_countedNode.UsedItemsCount.AllPossible) {
                int used = UsedItems;
                if (!_countedNode.UsedItemsCount.Satisfied(used)) return false;
            }

            // Every item, excluded or not, must satisfy its own Set, including items with a count
            // of zero.
            for (int i = 0; i < ItemsCounts.Length; i++) {
                int count = ItemsCounts[i];
                if (!_countedNode.Items[i].Set.Satisfied(count)) return false;
            }
            return true;
        }
    }
}
