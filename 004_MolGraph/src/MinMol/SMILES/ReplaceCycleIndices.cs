/*
 * Renumbers bracketed ring-closure indices such as "[12]" in a SMILES string. A first pass pairs
 * each opening occurrence with its closing one and picks a new number for each ring, and a second
 * pass rewrites the text in order of opening position. With reuse on, a number freed by a closing
 * can go to a later ring; otherwise each ring in one call gets a distinct number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using RENDALOR.Extensions;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.SMILES
{
    public class ReplaceCycleIndices : ICycleIndicesNotation
    {
        protected bool ReuseCycIndicies;
        /// <summary>
        /// New indices are searched for starting from CycleInit + 1.
        /// </summary>
        protected int CycleInit = 0;

        public ReplaceCycleIndices(bool reuseCycles)
        {
            ReuseCycIndicies = reuseCycles;
        }

        public virtual string ReplaceCycle(string smiles)
        {
            int counter = CycleInit;
            char[] chars = smiles.ToCharArray();
            var unique = new HashSet<int>();
            var cycles = new Dictionary<int, CycleIndex>();
            var closed = new List<CycleIndex>();
            for (int i = 0; i < smiles.Length; i++)
            {
                if (chars[i] == '[')
                {
                    int j = i + 1;
                    while (j < smiles.Length && char.IsDigit(smiles[j])) j++;
                    // Brackets whose contents are not all digits, such as atom brackets, fail this
                    // test and are left unchanged.
                    if (chars[j] == ']')
                    {
                        int cycElength = j - (i + 1);
                        int cyclIndex = int.Parse(smiles.Substring(i + 1, cycElength));
                        if (cycles.ContainsKey(cyclIndex))
                        {
                            if (ReuseCycIndicies) unique.Remove(cycles[cyclIndex].NewIndex);
                            // Lowering the counter makes the next search restart at the freed
                            // number. With reuse on, "[5]..[5]..[7]" gives 5 the number 1, then
                            // frees it and sets the counter to 0, so 7 also gets 1. With reuse
                            // off, 1 stays in unique and 7 gets 2.
                            counter = System.Math.Min(counter, cycles[cyclIndex].NewIndex - 1);
                            closed.Add(cycles[cyclIndex]);
                            // Removing the entry lets the same original index open a new ring
                            // later in the string.
                            cycles.Remove(cyclIndex);
                        }
                        else
                        {
                            while (unique.Contains(counter = counter + 1)) { }
                            cycles.Add(cyclIndex, new CycleIndex(i, cyclIndex, cycElength, counter));
                            unique.Add(counter);
                        }
                        i = j;
                    }
                }
            }

            // Ordering by opening position makes each cycle's replacement hit the first two
            // remaining occurrences of its index, which belong to that cycle even when the index
            // is reused. Rings that were never closed are renumbered too.
            foreach (var cycle in closed.Concat(cycles.Values).OrderBy(x => x.Position))
            {
                string toReplace, replace;
                toReplace = cycle.SmiCycleIndex.ToString();
                replace = cycle.NewIndex.SMILESRing();
                // The count of 2 limits the rewrite to the opening and closing occurrences.
                smiles = new Regex(Regex.Escape("[" + toReplace + "]")).Replace(smiles, replace, 2);
            }

            return smiles;
        }
    }
}
