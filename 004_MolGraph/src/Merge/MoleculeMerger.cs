/*
 * Joins a fragment graph into a scaffold graph in place. Both graphs are renumbered and
 * aromatized, and the fragment's atoms are added to the scaffold. Each scaffold atom named in a
 * MergePair is then replaced by its paired fragment atom, which takes over the scaffold atom's
 * links. Pairs whose fragment atoms are bonded to each other are handled first as bond mappings,
 * so the scaffold bond between them can be dropped and aromaticity kept; the rest are replaced one
 * by one. Duplicate links left by the replacements are pruned, and the result is converted to the
 * ring model chosen at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.RingModel;
using RENDALOR.MolGraph.SMILES;
using RENDALOR.MolGraph.Tools.Merge.Data;

namespace RENDALOR.MolGraph.Tools.Merge
{
    public class MoleculeMerger
    {
        private readonly IRingModelTransformer _aromatizer;
        private readonly RingModels _outPutForm;

        public MoleculeMerger(IRingModelTransformer ringModel, RingModels kekulizeOnOutput)
        {
            _aromatizer = ringModel;
            _outPutForm = kekulizeOnOutput;
        }

        /// <summary>
        /// Pairs up sites whose fragment atoms are bonded in the fragment, recording that fragment
        /// bond and the scaffold bond between the matching scaffold atoms. Example: sites A→a and
        /// B→b with a–b bonded give one mapping; when b's site comes up it is skipped, since b was
        /// marked visited.
        /// </summary>
        private List<MergeLinkMapping> DefineBondMapping(IEnumerable<MergePair> sites)
        {
            var links = new List<MergeLinkMapping>();
            var visited = new HashSet<IConnectedAtom>();

            foreach (var site in sites)
            {
                if (visited.Contains(site.FragmentAtom)) continue;

                foreach (var siteFragmentLink in site.FragmentAtom.Links)
                {
                    var connected = sites.FirstOrDefault(x => x.FragmentAtom == siteFragmentLink.ToAtom);

                    if (connected == null) continue;

                    visited.Add(connected.FragmentAtom);
                    site.ScaffoldAtom.HasBondWith(connected.ScaffoldAtom, out var bondScaffold);

                    var mergedLinkMapping = new MergeLinkMapping
                    {
                        FragmentLink = new MergeLinkInfo
                        {
                            Atom1 = site.FragmentAtom,
                            Atom2 = connected.FragmentAtom,
                            Btype = siteFragmentLink.Bond
                        },
                        ScaffoldLink = new MergeLinkInfo()
                        {
                            Atom1 = site.ScaffoldAtom,
                            Atom2 = connected.ScaffoldAtom,
                            Btype = bondScaffold
                        }
                    };

                    links.Add(mergedLinkMapping);
                    visited.Add(connected.FragmentAtom);
                }
            }

            return links;
        }

        /// <summary>
        /// Moves every link of oldAtom onto newOne in both directions, then detaches and removes
        /// oldAtom. A neighbour already linked to newOne ends up linked twice; Merge prunes those
        /// links later.
        /// </summary>
        void ReplaceAtom(IEditableAtomsGraph molecule, IEditableConnectedAtom oldAtom, IEditableConnectedAtom newOne)
        {
            foreach (var link in oldAtom.Links)
            {
                newOne.AddLink(link.ToAtom, link.Bond);
                link.ToAtom.AddLink(newOne, link.Bond);
            }

            oldAtom.DisconnectAll();
            molecule.Remove(oldAtom);
        }

        /// <summary>
        /// Merges molecules after specific site
        /// </summary>
        /// <param name="scaffold">Molecule which will extend</param>
        /// <param name="fragment">Molecule by which be extended</param>
        /// <param name="sites">Mapping section</param>
        public void Merge(ref IEditableAtomsGraph scaffold, IEditableAtomsGraph fragment, ICollection<MergePair> sites)
        {
            scaffold.RenumberNodes(0);
            fragment.RenumberNodes(0);

            _aromatizer.Aromatize(scaffold);
            _aromatizer.Aromatize(fragment);

            scaffold.Add(fragment, false);
            // Renumbering after the add gives the merged atoms distinct Numbers, which the
            // duplicate-link pass below relies on.
            scaffold.RenumberNodes(0);

            var bondMapping = DefineBondMapping(sites);
            var visited = new HashSet<IEditableConnectedAtom>();

            foreach (var mapping in bondMapping)
            {
                visited.Add(mapping.FragmentLink.Atom1);
                visited.Add(mapping.FragmentLink.Atom2);

                // An aromatic double bond in the scaffold that the fragment has as any other type
                // is re-marked aromatic on the fragment atoms after replacement.
                var recalcAromaticity = mapping.ScaffoldLink.Btype == BondType.DoubleAromatic &&
                                        mapping.FragmentLink.Btype != BondType.DoubleAromatic;

                // Dropping the scaffold bond first keeps ReplaceAtom from copying it onto the
                // fragment atoms, which already carry their own bond.
                mapping.ScaffoldLink.Atom1.DisconnectBoth(mapping.ScaffoldLink.Atom2);

                ReplaceAtom(scaffold, mapping.ScaffoldLink.Atom1, mapping.FragmentLink.Atom1);
                ReplaceAtom(scaffold, mapping.ScaffoldLink.Atom2, mapping.FragmentLink.Atom2);

                if (recalcAromaticity)
                {
                    mapping.FragmentLink.Atom1.SetBond(mapping.FragmentLink.Atom2, BondType.DoubleAromatic);
                    mapping.FragmentLink.Atom1.Aromatic = true;
                    mapping.FragmentLink.Atom2.Aromatic = true;
                }
            }

            foreach (var site in sites)
            {
                if (visited.Contains(site.FragmentAtom)) continue;
                visited.Add(site.FragmentAtom);

                ReplaceAtom(scaffold, site.ScaffoldAtom, site.FragmentAtom);
                scaffold.Remove(site.ScaffoldAtom);
            }

            foreach (var atom in scaffold)
            {
                var neighbours = new HashSet<int>();
                // Walks links backwards so RemoveLink does not shift the ones not yet checked; the
                // last-listed link to each neighbour Number is kept.
                for (int i = atom.Links.Count - 1; i >= 0; i--)
                {
                    var link = atom.Links[i];
                    if (neighbours.Contains(link.ToAtom.Number))
                    {
                        atom.RemoveLink(link);
                    }
                    else neighbours.Add(link.ToAtom.Number);
                }
            }

            SmilesInitializer.Default().DefineMolecule(scaffold);

            // Any RingModels value other than these two leaves the graph as it is after
            // definition.
            switch (_outPutForm)
            {
                case RingModels.Aromatic:
                    _aromatizer.Aromatize(scaffold);
                    break;
                case RingModels.Kekule:
                    _aromatizer.DeAromatize(scaffold);
                    break;
            }
        }
    }
}
