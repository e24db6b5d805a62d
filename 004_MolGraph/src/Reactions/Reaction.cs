/*
 * Describes a reaction as a reactant screen and a product screen parsed from text. The reaction is
 * valid when both show the same free valences. GetProducts finds every substructure mapping of the
 * reactant into a molecule and builds product fragments for each. The unmapped molecule atoms and
 * the product atoms are copied, the free valence atoms are joined pairwise, and stale links are
 * pruned. The result is split by connected component, and each component is set up as its own
 * molecule.
 */
using RENDALOR.MolGraph.Algorithms.Data;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.MolGraph.Parsers;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Algorithms;
using RENDALOR.MolGraph.Algorithms.RingPerception;
using RENDALOR.MolGraph.Smart.SubSearch;
using RENDALOR.MolGraph.SMILES;

namespace RENDALOR.MolGraph.Reactions
{
    public class Reaction : IReaction
    {
        /// <summary>
        /// Lists each atom's implicit hydrogen count after a space, in graph order; atoms with 3, 0
        /// and 1 give " 3 0 1".
        /// </summary>
        public static string ImplicitHydrogensString(IEditableAtomsGraph molecule)
        {
            string txt = "";
            foreach (IEditableConnectedAtom editableConnectedAtom in molecule)
                txt += string.Format(" {0}", editableConnectedAtom.HydrogensImplicit);
            return txt;
        }
        public static string ExplicitHydrogensString(IEditableAtomsGraph molecule)
        {
            string txt = "";
            foreach (IEditableConnectedAtom editableConnectedAtom in molecule)
                txt += string.Format(" {0}", editableConnectedAtom.HydrogensExplicit);
            return txt;
        }
        /// <summary>
        /// Lists only positive free valences, so atoms with 0, 1, 0, 2 give " 1 2".
        /// </summary>
        public static string FreeValenceString(IAtomsGraph<IConnectedAtom> screen)
        {
            string txt = "";
            foreach (IConnectedAtom editableConnectedAtom in screen)
            {
                int val = editableConnectedAtom.FreeCovalentValence();
                if (val > 0) txt += string.Format(" {0}", val);
            }
            return txt;
        }
        public static string IntArrayString(int[] num)
        {
            string txt = "";
            foreach (int i in num)
                txt += string.Format(" {0}", i);
            return txt;
        }
        public static void ZeroNumber(IEditableAtomsGraph mol)
        {
            foreach (IEditableConnectedAtom atom in mol)
                atom.Number = 0;
        }

        /// <summary>
        /// Numbers atoms 1, 2, 3 and onward in enumeration order.
        /// </summary>
        public static void ReNumber(IEditableAtomsGraph mol)
        {
            int num = 1;
            foreach (IEditableConnectedAtom atom in mol)
                atom.Number = num++;
        }

        /// <summary>
        /// The copy links to the same neighbor objects as the original. GetProduct later redirects
        /// these links to copies through MapNeighbors.
        /// </summary>
        private static IEditableConnectedAtom MyClone(IEditableConnectedAtom nod)
        {
            IEditableConnectedAtom ed = nod.CloneAtom();
            foreach (IEditableAtomLink link in nod.Links)
                ed.AddLink(link.ToAtom, link.Bond);
            return ed;
        }

        public IAtomsGraph<IConnectedAtom> Reactant { get; }

        public IAtomsGraph<IConnectedAtom> Product { get; }

        private FreeValence ReactantFreeValence { get; }

        private FreeValence ProductFreeValence { get; set; }

        public bool Valid { get; private set; }

        public Reaction(string reactantStr, string productStr, RENDALOR.MolGraph.Parsers.IScreenParser parser)
        {
            var screenR = parser.Parse(reactantStr);
            var screenP = parser.Parse(productStr);
            ReactantFreeValence = new FreeValence(screenR);
            ProductFreeValence = new FreeValence(screenP);
            // Valid needs the same free valences in the same order on both sides, because
            // GetProduct pairs them by position.
            Valid = FreeValenceString(screenR) == FreeValenceString(screenP);
            Product = screenP;
            Reactant = screenR;
        }
        private List<IEditableAtomsGraph> GetProduct(IAtomsGraph<IConnectedAtom> molecule, RENDALOR.MolGraph.Declarations.Search.Mapping mapping)
        {
            List<IEditableAtomsGraph> screenesP = new List<IEditableAtomsGraph>();
            // The mapping only says which atoms matched. The match state whose mapped atoms are
            // exactly those is looked up to learn which molecule atom each reactant atom maps to.
            var match = Reactant.GetMatchStates(molecule, null, new MapOptions { UniqueMapping = false })
                .FirstOrDefault(x => x.MappedAtomsCount == mapping.Count && x.MappedAtoms.All(mapping.Contains));
            // If no such state exists, or the free valence counts differ, the product list is
            // empty.
            if (match == null || ReactantFreeValence.Count != ProductFreeValence.Count) return screenesP;

            // copies of the atoms the molecule keeps and of the product screen;
            // a mapped atom at a free valence stands for the product atom at the same free valence
            var newNodes = new Dictionary<IConnectedAtom, IEditableConnectedAtom>();
            var product = new Molecule();
            foreach (IEditableConnectedAtom atom in molecule.Where(x => !mapping.Contains(x)).Concat(Product))
            {
                var copy = MyClone(atom);
                newNodes.Add(atom, copy);
                product.AddAtom(copy);
            }
            // The i-th reactant free valence atom pairs with the i-th product one. Each molecule
            // atom matched to it now stands for the product copy. That copy takes over the atom's
            // links to unmapped neighbors, so the rest of the molecule stays attached there.
            for (int i = 0; i < ReactantFreeValence.Count && i < ProductFreeValence.Count; i++)
            {
                var productAtom = newNodes[ProductFreeValence[i]];
                foreach (IEditableConnectedAtom target in match.GetMappedTargetAtoms(ReactantFreeValence[i]) ?? new List<IConnectedAtom>())
                {
                    newNodes[target] = productAtom;
                    foreach (IEditableAtomLink link in target.Links)
                        if (!mapping.Contains(link.ToAtom))
                            productAtom.AddLink(link.ToAtom, link.Bond);
                }
            }
            // Links to atoms without a copy, such as mapped atoms not at a free valence, are
            // dropped before MapNeighbors redirects the remaining links. ToList allows removing
            // links while iterating.
            foreach (var atom in product)
            {
                foreach (var link in atom.Links.Where(x => !newNodes.ContainsKey(x.ToAtom)).ToList())
                    atom.RemoveLink(link);
                atom.MapNeighbors(newNodes);
            }

            // The result may fall into several pieces. Each connected component becomes its own
            // molecule, with its SMILES definition, ring membership and biconnected components set
            // up.
            ConnectedComponents.DefineConnectedComponents(product);
            foreach (var component in product.GroupBy(x => x.ConnectedComponent))
            {
                var part = new Molecule();
                part.Add(component, true);
                SmilesInitializer.Default().DefineMolecule(part);
                FactoryRingPerception.GetAtomRingInfoSetter().Modify(part);
                FactoryRingPerception.GetBiconnectedComponentSetter().Modify(part);
                ConnectedComponents.DefineConnectedComponents(part);
                screenesP.Add(part);
            }
            return screenesP;
        }
        public List<List<IEditableAtomsGraph>> GetProducts(IAtomsGraph<IConnectedAtom> molecule)
        {
            // Returns null when the reaction is invalid. Otherwise it returns one product list per
            // mapping, and a list may be empty.
            if (!Valid) return null;
            List<List<IEditableAtomsGraph>> ProductsPosibles = new List<List<IEditableAtomsGraph>>();
            var query = new SubSearchMatch(Reactant);
            MappingsCollection maps = query.GetMaps(molecule, null, null, null);
            foreach (Mapping mapping in maps)
            {
                List<IEditableAtomsGraph> screenesP = GetProduct(molecule, mapping);
                ProductsPosibles.Add(screenesP);
            }
            return ProductsPosibles;
        }
    }
}
