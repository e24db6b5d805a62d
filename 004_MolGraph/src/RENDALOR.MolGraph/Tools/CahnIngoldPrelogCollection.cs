using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Tools
{
    /// <summary>
    ///  Static comparisation method doing loop and small cahn ingold prelog for lvl of neighorhood until difference came.
    ///  </summary>
    public class CahnIngoldPrelogCollection
    {
        int _hydrogens;
        /// <summary>
        /// Atoms already reached; the mask atoms start here so the walk never turns back through
        /// them.
        /// </summary>
        readonly HashSet<IConnectedAtom> _visited;

        List<IAtomLink> _links;

        public CahnIngoldPrelogCollection(IAtomLink link, params IConnectedAtom[] mask)
        {
            _links = new List<IAtomLink> { link };
            _visited = new HashSet<IConnectedAtom>();

            foreach (var iConnectedAtom in mask) _visited.Add(iConnectedAtom);
        }

        /// <summary>
        /// Static comparisation method doing loop and small cahn ingold prelog for lvl of neighorhood until difference came.
        /// </summary>
        /// <param name="env1">Neigborhood collection 1</param>
        /// <param name="env2">Neigborhood collection 2</param>
        /// <returns>Static comparisation</returns>
        public static int Compare(CahnIngoldPrelogCollection env1, CahnIngoldPrelogCollection env2)
        {
            // Compares the current layers as descending atomic-number lists; if they are equal,
            // both collections advance one layer and compare again. A shorter list is padded with
            // 0, so {8,6} beats {8}. Returns 0 only when both run out together.
            var left = env1.GetPrioritySequence();
            var rigth = env2.GetPrioritySequence();

            var k = System.Math.Max(left.Count, rigth.Count);

            if (k == 0) return 0;

            for (var i = 0; i < k; i++)
            {
                var c1 = left.ElementAtOrDefault(i);
                var c2 = rigth.ElementAtOrDefault(i);

                if (c1 != c2) return c1 > c2 ? 1 : -1;
            }

            // Advancing changes both collections, so an instance cannot be reused for another
            // comparison.
            env1.ProceedToNextLayer();
            env2.ProceedToNextLayer();

            return Compare(env1, env2);
        }

        /// <summary>
        /// Multiple bonds list their neighbour once per bond order, so a double bond to O gives 8,
        /// 8; all other bond types count once.
        /// </summary>
        int GetBondWeight(BondType bondType)
        {
            if (bondType.IsSingle()) return 1;
            else if (bondType.IsDouble()) return 2;
            else if (bondType.IsTriple()) return 3;

            return 1;
        }

        List<int> GetPrioritySequence()
        {
            // Implicit hydrogens gathered in the previous call are emitted now as atomic number 1,
            // so they rank one layer deeper than the atom carrying them. The first call adds none.
            var hydrogens = _hydrogens;
            _hydrogens = 0;

            var sequence = new List<int>();

            foreach (var link in _links)
            {
                var bonds = GetBondWeight(link.Bond);

                for (int i = 0; i < bonds; i++)
                {
                    sequence.Add(link.ToAtom.AtomicNumber);
                }

                _hydrogens += link.ToAtom.HydrogensImplicit;
            }

            for (var j = 0; j < hydrogens; j++) sequence.Add(1);

            // Descending order, so 6, 8, 1 becomes 8, 6, 1.
            sequence.Sort((a, b) => -1 * a.CompareTo(b));

            return sequence;
        }

        void ProceedToNextLayer()
        {
            foreach (var link in _links) _visited.Add(link.ToAtom);

            var links = new List<IAtomLink>();

            foreach (var link in _links)
            {
                var connectedAtom = link.ToAtom;
                links.AddRange(connectedAtom.Links.Where(x => !_visited.Contains(x.ToAtom)));
            }

            _links = links;
        }

        /// <summary>
        /// Method for cahn ingold prelog rank problem
        /// </summary>
        /// <param name="atom">IConnected atom which its not possible assign its priority by type of neighbour.</param>
        /// <param name="pAtom"></param>
        /// <returns>If returns true cahn ingold prelog has succeeded, otherwise not</returns>
        public bool GetHighlestPriorityAtom(IConnectedAtom atom, out IConnectedAtom pAtom)
        {
            pAtom = null;

            // Only atoms with parity 2 or -2 are ranked; any other parity returns false.
            if ((int)atom.Parity != -2 && (int)atom.Parity != 2) return false;

            var visited = new HashSet<IConnectedAtom>();

            return GetHighlestPriorityGroup(atom, visited, out pAtom);
        }

        /// <summary>
        /// Static method getting the highlest priority neighbour and store it into group variable
        /// </summary>
        /// <param name="atom">The atom which highlets neighbour wolud be determined</param>
        /// <param name="visited">Divider to prevent return trip.</param>
        /// <param name="group">highlest priority group</param>
        /// <returns>If CIP algorithm is successful it returns true, otherwise false.</returns>
        public static bool GetHighlestPriorityGroup(IConnectedAtom atom, HashSet<IConnectedAtom> visited, out IConnectedAtom group)
        {
            group = null;
            // Only single-bonded neighbours count: one is the answer outright, two are ranked
            // layer by layer, and any other count returns false.
            var links = atom.Links.Where(x => x.Bond.IsSingle()).ToList();

            switch (links.Count)
            {
                case 1:
                {
                    group = links[0].ToAtom;
                    return true;
                }
                case 2:
                {
                    var link1 = links[0];
                    var link2 = links[1];

                    var state = Compare(
                        new CahnIngoldPrelogCollection(link1, atom),
                        new CahnIngoldPrelogCollection(link2, atom));

                    // A tie through every layer leaves group null and returns false.
                    if (state != 0)
                    {
                        group = state > 0 ? link1.ToAtom : link2.ToAtom;
                        return true;
                    }

                    break;
                }
            }

            return false;
        }
    }
}
