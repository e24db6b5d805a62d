/*
 * Assigns implicit hydrogens to ring nitrogens whose hydrogen count is open, keeping the choice
 * that gives more Hückel-aromatic rings. Modify tests against a clone called source. It takes the
 * minimum cycle basis and uses the aromatic ring count of the unchanged molecule as the bar. For
 * each ring with ambiguous nitrogens it tries 0/1 hydrogen masks on further clones. The first mask
 * that beats the bar is written into the real container and becomes the new source and bar for the
 * rings that follow.
 */
using RENDALOR.MolGraph.AtomPropertiesLibrary;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.MolGraph.Normalization
{
    public class DeduceAromaticAtomHydrogens : IModifyAtomAdjacentContainer
    {
        private readonly RingModel.HuckelRules.IHuckelAnalyzer _huckelRule;
        /// <summary>
        /// Sets the implicit hydrogens of the i-th listed atom to mask entry i, so both lists must
        /// be the same length.
        /// </summary>
        private void AssumeHydrogensAtPositions(IReadOnlyList<IEditableConnectedAtom> container, IList<int> atomIndices, IList<int> mask)
        {
            for (int i = 0; i < atomIndices.Count; i++)
            {
                container[atomIndices[i]].HydrogensImplicit = mask.ElementAt(i);
            }
        }

        private int GetTotalAromaticRingsCount(IEditableAtomsGraph container, IEnumerable<List<int>> ringsByIndices)
        {
            RingModel.FactoryRingModel.AlternativeRingModel(true).Aromatize(container);
            var ringsAromaticNo = ringsByIndices.Sum(x => x.All(y => container[y].Aromatic) ? 1 : 0);
            return ringsAromaticNo;
        }

        /// <summary>
        /// A nitrogen with no explicit hydrogens, exactly two neighbors and a used covalent bonds
        /// code of 6, so it may or may not carry a hydrogen.
        /// </summary>
        private bool IsAmbiguousNitrogen(IConnectedAtom atom)
        {
            return atom.Element == ChemicalElement.Nitrogen && atom.HydrogensExplicit == 0 && atom.Links.Count == 2 && atom.UsedCovalentBondsCode() == 6;
        }

        /// <summary>
        /// Counts the rings of the minimum cycle basis that the revised Hückel analyzer reports as
        /// aromatic.
        /// </summary>
        private int GetAromaticRingsCount(IAtomsGraph<IConnectedAtom> container)
        {
            var ringsCollection = Algorithms.RingPerception.MinimumCycleBasis.GetRings(container);
            var aromaticRings = _huckelRule.GetAromaticRings(ringsCollection).ToList();
            return aromaticRings.Count;
        }

        public void Modify(IEditableAtomsGraph container)
        {
            var source = container.Clone();
            IReadOnlyList<Algorithms.RingPerception.Ring> ringsCollection;
            ringsCollection = Algorithms.RingPerception.MinimumCycleBasis.GetRings(source);
            // A molecule without rings has no candidates and is left unchanged.
            if (ringsCollection.Count == 0)
                return;
            int max_aromatic_no = GetAromaticRingsCount(source);
            // Ring atoms become zero-based indices (Number minus one), so the same positions
            // address source, its clones and the container. This relies on atoms being numbered
            // from one in container order.
            List<List<int>> ringsByIndices = ringsCollection.Select(x => new List<int>(x.Select(y => y.Number - 1))).ToList();
            foreach (var ringByIndices in ringsByIndices)
            {
                var ambiguousNitrogens = ringByIndices.Where(x => IsAmbiguousNitrogen(source[x])).ToList();
                if (ambiguousNitrogens.Count == 0)
                    continue;
                // This is a depth-first enumeration of masks. Pushing 1 before 0 pops 0 first, so
                // for two nitrogens the full masks are tried in the order 00, 01, 10, 11.
                Stack<List<int>> stack = new Stack<List<int>>();
                stack.Push(new List<int> { 1 });
                stack.Push(new List<int> { 0 });
                while (stack.Count > 0)
                {
                    var mask = stack.Pop();
                    if (mask.Count == ambiguousNitrogens.Count)
                    {
                        var clone = source.Clone();
                        AssumeHydrogensAtPositions(clone, ambiguousNitrogens, mask);

                        int aromatic_no = GetAromaticRingsCount(clone);
                        // Only a strict increase counts, so a mask that ties the bar is dropped.
                        // The first improving mask ends the search for this ring, and whatever is
                        // left on the stack is abandoned.
                        if (aromatic_no > max_aromatic_no)
                        {
                            AssumeHydrogensAtPositions(container, ambiguousNitrogens, mask);
                            source = clone;
                            max_aromatic_no = aromatic_no;
                            break;
                        }

                        continue;

                    }

                    // Extends the partial mask by one position both ways, again pushing the 1
                    // branch first so the 0 branch is explored first.
                    List<int> plus_pos = new List<int>(mask), minus_pos = new List<int>(mask);
                    plus_pos.Add(1);
                    minus_pos.Add(0);
                    stack.Push(plus_pos);
                    stack.Push(minus_pos);
                }
            }
        }


        public string Description()
        {
            return "";
        }

        public int Revision { get { return 0; } }
        public string Version { get { return ""; } }
        public Guid VersionId { get { return Guid.NewGuid(); } }

        public string Name { get { return ""; } }

        public DeduceAromaticAtomHydrogens()
        {
            _huckelRule = new RingModel.HuckelRules.HuckelRuleRevised(true);
        }
    }
}
