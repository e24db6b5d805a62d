using System;
using System.Collections.Generic;

using RENDALOR.MolGraph.Algorithms.Data;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Algorithms.Cannonization.Permutation {
    /// <summary>
    /// The structure for storing indormation about canonical permutation algorithm
    /// </summary>
    internal class NodeHelperCanonize : NodeHelperIndex<NodeInfo> {
        public readonly IList<IEditableConnectedAtom> Current;
        public readonly IList<IEditableConnectedAtom> Molecule;
        public readonly IList<IEditableConnectedAtom> Optimal;

        public int Counter;

        /// <summary>
        /// Each atom starts in its own similarity class, equal to its index. Slot 0 is not set by
        /// the constructor.
        /// </summary>
        private void InitializeSym() {
            for (int i = 1; i < nodeInfo.Length; i++) {
                nodeInfo[i].Sym = i;
            }
        }

        /// <summary>
        /// Records the current order as optimal. The permutation of each atom is its visit index.
        /// </summary>
        private void MoveCurrentToOptimal() {
            Optimal.Clear();
            foreach (IEditableConnectedAtom item in Current) {
                Optimal.Add(item);
            }

            for (int i = 0; i < Optimal.Count; i++) {
                GetInfo(Optimal[i].Number).Permutation = GetInfo(Optimal[i].Number).VistedIndex;
            }
        }

        /// <summary>
        /// Atoms at the same position in the optimal and current orders join one class, and the
        /// lower index wins, e.g. 3 and 5 both become 3. The loop repeats until no index changes.
        /// </summary>
        private void FillSymilarityIndex() {
            bool isChangedSimil;
            do {
                isChangedSimil = false;
                for (int i = 0; i < Optimal.Count; i++) {
                    int index1 = GetSymIndex(Optimal[i].Number);
                    int index2 = GetSymIndex(Current[i].Number);
                    if (index1 != index2) {
                        isChangedSimil = true;
                        if (index1 > index2) {
                            GetInfo(Optimal[i].Number).Sym = index2;
                        } else {
                            GetInfo(Current[i].Number).Sym = index1;
                        }
                    }
                }
            } while (isChangedSimil);
        }

        public bool OptimumFound { get; set; }

        public int Count => Molecule.Count;

        public int CountStack => Current.Count;


        /// <summary>
        /// Constructor that sets the information structure
        /// </summary>
        /// <param name="molecule">The molecule to eval permutation for</param>
        public NodeHelperCanonize(IEditableAtomsGraph molecule) : base(molecule.Count + 1) {
            Counter = 0;
            Current = new List<IEditableConnectedAtom>();
            Molecule = new List<IEditableConnectedAtom>();
            Optimal = new List<IEditableConnectedAtom>();
            // True at the start, so the first complete order becomes Optimal.
            OptimumFound = true;
            for (int i = 0; i < molecule.Count; i++) {
                AddNewNode(molecule[i].Number, new NodeInfo());
                Molecule.Add(molecule[i]);
            }
            InitializeSym();
        }


        /// <summary>
        /// The LANLAREL index of an atom
        /// </summary>
        /// <param name="nodeKey">The atom to check the index for</param>
        /// <returns>The LANLAREL of the atom</returns>
        public int GetLANLARELIndex(int nodeKey) {
            return GetInfo(nodeKey).VistedIndex;
        }

        /// <summary>
        /// The atom symilarity index
        /// </summary>
        /// <param name="nodeKey">The atom to check the symilarity index</param>
        /// <returns>The atom symilarity index</returns>
        public int GetSymIndex(int nodeKey) {
            return GetInfo(nodeKey).Sym;
        }
        public int GetPermutationIndex(int nodeKey) {
            return GetInfo(nodeKey).Permutation;
        }

        /// <summary>
        /// Fills the result list with atoms that are bond not found in the search
        /// </summary>
        /// <returns>The fullfilled list</returns>
        public IList<IEditableConnectedAtom> GetUnvisitedNeighboursFromCurrentSolution() {
            // Returns null, not an empty list, when no atom on the stack has an unvisited
            // neighbour.
            IList<IEditableConnectedAtom> list = null;
            //Get All Neighbours of All Nodes in frontier
            for (int i = Current.Count - 1; i > -1; i--) {
                IEditableConnectedAtom currItem = Current[i];
                foreach (var link in currItem.Links) {
                    IEditableConnectedAtom next = link.ToAtom;
                    if (GetInfo(next.Number).VistedIndex == 0) {
                        if (list == null) {
                            list = new List<IEditableConnectedAtom>();
                        }
                        list.Add(next);
                    }
                }
                if (list != null) {
                    break;
                }

            }
            return list;
        }

        /// <summary>
        /// Gets the information base
        /// </summary>
        /// <param name="node">The key of the atom to get information for</param>
        public override NodeInfo GetInfo(int node) {
            return nodeInfo[node];
        }

        /// <summary>
        /// Determines if all atoms was read in LANLAREL search
        /// </summary>
        public bool AllAtomsAreVisited() {
            return CountStack == Count;
        }

        /// <summary>
        /// Gets the optimal solution current permutation atom to compare with a current one
        /// </summary>
        /// <returns>The atom to compare</returns>
        public IEditableConnectedAtom GetNodeFromOptimumToCompareWithCurrent() {
            // Position Current.Count, so Optimal must already be longer than Current.
            return Optimal[Current.Count];
        }

        /// <summary>
        /// Adds a new atom node to information database
        /// </summary>
        /// <param name="node">The atom</param>
        /// <param name="value">The information</param>
        public void AddNewNode(int node, NodeInfo value) {
            // Grows the table when an atom Number is beyond the size given to the base.
            if (node >= nodeInfo.Length) {
                Array.Resize(ref nodeInfo, node + 1);
            }

            nodeInfo[node] = value;
        }

        /// <summary>
        /// Determines the optimal solution or than sets the symilar atoms
        /// </summary>
        public void CheckSolution() {
            // The first complete order is stored. Later ones only merge similarity classes with
            // it.
            if (OptimumFound) {
                MoveCurrentToOptimal();
                OptimumFound = false;
            } else {
                FillSymilarityIndex();
            }
        }

        /// <summary>
        /// Psuh an atom to the list to check for the molecule
        /// </summary>
        /// <param name="node">The atom</param>
        public void PushCurrent(IEditableConnectedAtom node) {
            Current.Add(node);
        }

        /// <summary>
        /// Remove an atom from checlist list from stakc
        /// </summary>
        public void PopCurrent() {
            Current.RemoveAt(Current.Count - 1);
        }
    }

}
