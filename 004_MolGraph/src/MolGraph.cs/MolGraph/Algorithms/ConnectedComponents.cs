/*
 * Labels every atom with a connected-component number using depth-first search.
 * DefineConnectedComponents walks the container in order. For each atom not yet visited, it runs
 * DeepAtom, which stamps the current number on every atom reachable through Links and then moves
 * to the next number. Modify runs the same labelling as a modifier.
 */
using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Algorithms
{
    /// <summary>
    ///     Calculates connected components.
    /// </summary>
    public class ConnectedComponents : ModifierBaseImplcs
    {
        private static void DeepAtom(IEditableConnectedAtom atom, int component, ISet<IEditableConnectedAtom> visited)
        {
            // The visited set stops the recursion from looping forever around rings and
            // back-links.
            if (visited.Contains(atom)) return;

            atom.ConnectedComponent = component;
            visited.Add(atom);

            foreach (var link in atom.Links)
                if (!visited.Contains(link.ToAtom))
                    DeepAtom(link.ToAtom, component, visited);
        }

        public static void DefineConnectedComponents(IEditableAtomsGraph container)
        {
            // Numbering starts at 1 and follows the order of each component's first atom: atoms
            // A–B and a lone C give A=1, B=1, C=2.
            var component = 1;

            var visited = new HashSet<IEditableConnectedAtom>();

            foreach (var atom in container)
            {
                if (visited.Contains(atom)) continue;

                DeepAtom(atom, component, visited);

                component += 1;
            }
        }

        public override void Modify(IEditableAtomsGraph container)
        {
            DefineConnectedComponents(container);
        }

        public override string Description()
        {
            return "Defines(Marks) connected components of molecules.";
        }

        public ConnectedComponents() : base("Atoms.ConnectedComponents.Defines", 1)
        {
        }
    }
}
