/*
 * Splits an atom graph into groups with a recursive depth-first search that numbers atoms in
 * visiting order and tracks the lowest value reachable from each. When an atom's low value equals
 * its own number, it and every atom pushed after it are popped and given that value as their group
 * label. Groups are collected by label and written onto the atoms. Groups of more than two atoms
 * are reported as cyclic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Algorithms.Data;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Collections;

namespace RENDALOR.MolGraph.Algorithms.RingPerception
{
    public class CyclicNodes
    {
        readonly IList<int> cyclicNodes = new List<int>();

        public CyclicNodes(AtomAdjacentContainer molecule)
        {
            var bicon = new BiConnectedComponents();

            bicon.Modify(molecule);

            // Replaces the empty list from the field initializer with the result of a full Modify
            // pass.
            cyclicNodes = bicon.CyclicNodes();
        }

        public IList<int> CyclicNodesList()
        {
            return new List<int>(cyclicNodes);
        }


        public static IList<int> FindCyclicNodes(AtomAdjacentContainer molecule)
        {
            var instance = new CyclicNodes(molecule);

            return instance.cyclicNodes;
        }
    }

    public class BiConnectedComponents : ModifierBaseImplcs
    {
        readonly Dictionary<int, HashSet<int>> _biconList = new Dictionary<int, HashSet<int>>();

        private void ExtractComponnets()
        {
            foreach (var node in _nodeInfo)
            {
                if (!_biconList.ContainsKey(node.LowPointer))
                {
                    _biconList.Add(node.LowPointer, new HashSet<int>());
                }
                _biconList[node.LowPointer].Add(node.Number);
            }
        }
        public int Count => _biconList.Count;
        /// <summary>
        /// Per-atom search records keyed by atom number, plus the visit counter and stack that
        /// Bicon shares across calls. BiconInfo must be a reference type, since Bicon and the pop
        /// loop change records through GetInfo.
        /// </summary>
        readonly NodeHelperStacked<int, BiconInfo, IEditableConnectedAtom> _nodeInfo =
            new NodeHelperStacked<int, BiconInfo, IEditableConnectedAtom>();

        /// <summary>
        /// Example: atoms 1, 2 and 3 form a triangle, atom 4 is bonded to 3, and they are visited
        /// in that order. Atom 4 gets index 4, finds only its parent, and pops itself with label 4.
        /// Atom 3 takes low 1 from its link back to 1, and atoms 2 and 1 inherit low 1. Atom 1 then
        /// pops 3, 2 and 1 with label 1, giving the groups {1, 2, 3} and {4}.
        /// </summary>
        private void Bicon(IEditableConnectedAtom node, IEditableConnectedAtom parent, NodeHelperStacked<int, BiconInfo, IEditableConnectedAtom> nodeInfo)
        {
            var info = nodeInfo.GetInfo(node.Number);
            var value = info;
            value.LANLARELIndex = ++nodeInfo.Depth;
            info.Number = node.Number;
            info.LowPointer = info.LANLARELIndex;
            nodeInfo.Stack.Push(node);
            foreach (var atomLink in node.Links)
            {
                var adjInfo = nodeInfo.GetInfo(atomLink.ToAtom.Number);
                if (adjInfo.LANLARELIndex == 0)
                {
                    Bicon(atomLink.ToAtom, node, nodeInfo);
                    info.LowPointer = System.Math.Min(adjInfo.LowPointer, info.LowPointer);
                }
                else if (parent != atomLink.ToAtom)
                {
                    // A link to an already numbered atom other than the parent also lowers the
                    // value, and it uses that atom's low value rather than its index.
                    info.LowPointer = System.Math.Min(adjInfo.LowPointer, info.LowPointer);
                }
            }
            if (info.LowPointer == info.LANLARELIndex)
            {
                IEditableConnectedAtom popedAtom;
                do
                {
                    popedAtom = nodeInfo.Stack.Pop();
                    nodeInfo.GetInfo(popedAtom.Number).LowPointer = info.LowPointer;

                } while (popedAtom != node);
            }
        }

        public BiConnectedComponents() : base("Atom.Biconectivity.Define", 1)
        {
        }

        public IList<int> CyclicNodes()
        {
            // Groups of one or two atoms, such as a lone bond, are left out.
            return _biconList.Values.Where(x => x.Count > 2).SelectMany(x => x).ToList();
        }


        public IList<IList<int>> BiConnectedComponentsList(IEditableAtomsGraph molecule)
        {
            Determine(molecule);
            ExtractComponnets();

            var temp = new List<IList<int>>();
            foreach (var biconn in _biconList.Values)
            {
                if (biconn.Count > 2)
                {
                    temp.Add(biconn.ToList());
                }
            }
            return temp;
        }

        public void Determine(IEditableAtomsGraph molecule)
        {

            foreach (var atom in molecule)
            {
                _nodeInfo.Add(atom.Number, new BiconInfo() { Number = atom.Number });
            }

            foreach (var atom in molecule)
            {
                // Atoms whose LowPointer is still 0 have not been reached by an earlier search;
                // each one starts a new search with no parent.
                if (_nodeInfo.GetInfo(atom.Number).LowPointer == 0)
                {
                    Bicon(atom, null, _nodeInfo);
                }
            }

        }

        void SetComponents(IEditableAtomsGraph molecule)
        {
            foreach (var atom in molecule)
            {
                atom.BiConnectedComponent = _nodeInfo.GetInfo(atom.Number).LowPointer;
            }

        }

        public static void Define(IEditableAtomsGraph molecule)
        {
            var instance = new BiConnectedComponents();
            instance.Determine(molecule);
            instance.SetComponents(molecule);
        }

        public override void Modify(IEditableAtomsGraph container)
        {
            Determine(container);
            ExtractComponnets();
            SetComponents(container);
        }

        public override string Description()
        {
            return "Defines biconnected components of molecule.";
        }
    }
}
