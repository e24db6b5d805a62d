/*
 * Builds a standalone subgraph from a chosen set of atoms: each atom is cloned, and only bonds
 * with both ends in the set are copied onto the clones. Optionally, a group of atoms is collapsed
 * into one new node that takes over their bonds into the fragment, and the nodes are then
 * renumbered. The map from original to cloned atoms can be returned through an out parameter.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Collections;
using RENDALOR.MolGraph.Declarations.Extesions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.MolGraph.Facades
{
    public class MoleculeFragment : AtomAdjacentContainer
    {
        private readonly Dictionary<IConnectedAtom, IEditableConnectedAtom> _map;

        public MoleculeFragment()
        {
        }

        public MoleculeFragment( IEnumerable<IConnectedAtom> atoms, out Dictionary<IConnectedAtom, IEditableConnectedAtom> map, ICollection<IConnectedAtom> mergeIntoOneNode = null) : this(atoms, mergeIntoOneNode)
        {
            map = _map;
        }

        public MoleculeFragment(IEnumerable<IConnectedAtom> atoms, ICollection<IConnectedAtom> mergeIntoOneNode = null)
        {
            _map = new Dictionary<IConnectedAtom, IEditableConnectedAtom>();

            // The atoms are enumerated twice and searched once per link, so they are materialised
            // into an array only once.
            var arrayAtoms = atoms as IConnectedAtom[] ?? atoms.ToArray();

            foreach (var atom in arrayAtoms)
            {
                var cloneAtom = atom.CloneAtom();
                _map.Add(atom, cloneAtom);
                Add(cloneAtom, false);
            }

            foreach (var atom in arrayAtoms)
            {
                foreach (var link in atom.Links)
                {
                    var thisAtom = _map[atom];
                    var toAtom = link.ToAtom;

                    if (!arrayAtoms.Contains(toAtom))
                        continue;

                    // Each bond is reached from both of its atoms, and this check stops the second
                    // visit from adding the bond again.
                    if (thisAtom.GetLink(_map[toAtom]) != null)
                        continue;

                    var cloneToAtom = _map[toAtom];

                    var arrow1 = link.CloneToAtom(cloneToAtom);
                    thisAtom.AddLink(arrow1);

                    // Links are one-way arrows, so each copied bond needs a cloned link on both of
                    // its ends.
                    var arrow2 = link.CloneToAtom(thisAtom);
                    cloneToAtom.AddLink(arrow2);
                }
            }

            
            if (mergeIntoOneNode == null || mergeIntoOneNode.Count == 0)
                return;

            var merged = new AtomAdjacent();

            Add(merged, false);

            foreach (var atom in mergeIntoOneNode)
            {
                foreach (var link in atom.Links)
                {
                    var toAtom = link.ToAtom;

                    // A neighbour reached from several merged atoms gets only one bond to the
                    // merged node.
                    if (_map.ContainsKey(toAtom) && merged.GetLink(_map[toAtom]) == null)
                    {
                        AddBond(merged, _map[toAtom], link.Bond);
                    }
                }
            }

            foreach (var atom in mergeIntoOneNode)
            {
                // Merged atoms outside the fragment have no clone, so they are skipped here.
                if(_map.ContainsKey(atom))
                    Remove(_map[atom]);
            }

            RenumberNodes(0);
        }
    }
}
