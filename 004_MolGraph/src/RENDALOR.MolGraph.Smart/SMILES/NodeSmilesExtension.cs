/*
 * Generates SMILES-style text for a molecule graph by walking atoms depth-first from a start atom.
 * PreGetSmiles runs a first walk that stamps each atom's CycleInfo with a visit order and pairs
 * the two ends of every ring-closing link under a fresh ring number. GetSMILES runs the emitting
 * walk and writes each atom's code, its ring labels and its branches. Both walks share the Depth
 * and RingNumber counters and the per-atom CycleInfo kept by nodesInfo, and treat a VistedIndex of
 * 0 as not yet visited. SMILESCode picks the atom text for each notation, and DefaultBond and
 * BondToString settle bond symbols from the aromaticity of the two atoms.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Parsable;
using RENDALOR.MolGraph.Declarations.Parsable.ParseLibrary;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.MolGraph.SMILES.Data;
using RENDALOR.MolGraph.Smart;
using RENDALOR.MolGraph.Smart.SmartPropertyDefinitions;

namespace RENDALOR.MolGraph.SMILES
{
    internal static class NodeSmilesExtension
    {
        /// <summary>
        /// Only an ambiguous bond is replaced. It becomes the library's aromatic bond when both
        /// atoms are aromatic and its single bond otherwise; any other bond comes back unchanged.
        /// </summary>
        public static IBondParsable DefaultBond(this IAtom node, IAtom toNode, IParseLibrary library, IBondParsable bond)
        {
            if (bond.BondType != BondType.AmbiguousBond)
                return bond;

            if (node.Aromatic && toNode.Aromatic)
            {
                return library.Bonds.GetUnambiguousEntry(BondType.Aromatic);
            }

            return library.Bonds.GetUnambiguousEntry(BondType.SingleBond);        
        }
        /// <summary>
        /// Three cases choose the output. Atoms of different aromaticity call ToSMILES with true,
        /// and two aliphatic atoms go through SmilesBond instead. Two aromatic atoms pass true only
        /// for an aromatic bond and false for any other bond type.
        /// </summary>
        public static string BondToString(this IAtom node, IAtom toNode, BondType bond, SMILESNotationType notation)
        {
            switch (node.Aromatic == toNode.Aromatic)
            {
                case false:
                    return bond.ToSMILES(true, notation);
                default:
                {
                    if (node.Aromatic == false)
                        return bond.SmilesBond(true, notation);

                    if (bond == BondType.Aromatic)
                    {
                        return bond.ToSMILES(true, notation);
                    }

                    return bond.ToSMILES(false, notation);
                }
            }
        }
        /// <summary>
        /// Each property definition selected by the category flags is evaluated against the atom.
        /// Results that are NoDefinedProperty are dropped, and the rest form a fragment whose text
        /// is returned without bond symbols.
        /// </summary>
        internal static string DaylightFragmentSmiles(IConnectedAtom node,
            Smart.SmartPropertyDefinitions.SmartPropertyCategory daylightQualifiers)
        {
            var qHolder = Smart.SmartPropertyDefinitions
                .SmartPropertyBucket.Select(daylightQualifiers);

            var allComponents = new List<Smart.SmartPropertyDefinitions.ISmartProperty>();

            foreach (var qHolderProp in qHolder)
            {
                Smart.SmartPropertyDefinitions.ISmartProperty prop = qHolderProp.Determine(node);

                if (prop is Smart.SmartPropertyDefinitions.Properties.NoDefinedProperty)
                    continue;

                allComponents.Add(prop);
            }

            // The Aliphatic flag restricts the fragment to aliphatic atoms; without it,
            // aromaticity is left undefined.
            var fragment = new FragmentNode(node, allComponents, daylightQualifiers.HasFlag(Smart.SmartPropertyDefinitions.SmartPropertyCategory.Aliphatic)
                ? SmartAtomAromacity.AliphaticOnly : SmartAtomAromacity.NotDefined);

            var result = fragment.DaylightSMILESWithoutBonds();

            return result;
        }

        /// <summary>
        /// Appends Oasis suffixes to the plain atom text, one per requested qualifier flag, with
        /// heavy atoms written before pi bonds.
        /// </summary>
        private static string OasisFragmentSmiles(IConnectedAtom node,
            NodeHelperGenerateSMILES<IConnectedAtom, CycleInfo<int>> nodesInfo)
        {
            AtomQualifierList qualifiers = nodesInfo.AtomQualifiers;

            string smilesAtom = node.ToSMILES(nodesInfo.SMILESType, qualifiers);

            if (qualifiers.HasFlag(AtomQualifierList.HeavyAtoms))
            {
                // Counts the neighbours that are not hydrogen: an atom linked to C, O and two H
                // gives 2, which is then cast to the HeavyAtom enum.
                int heavyAtomsCount = node.Links.Count(x => x.ToAtom.Element != ChemicalElement.H);
                smilesAtom += ((HeavyAtom)heavyAtomsCount).ToOasis();
            }
            if (qualifiers.HasFlag(AtomQualifierList.PiBonds))
            {
                // Sums the pi contributions of every bond leaving this atom, so all multiple bonds
                // around it add up into one suffix.
                int piBonds = 0;
                foreach (var prevAtom in node.Links)
                {
                    piBonds += prevAtom.Bond.PiBonds();
                }
                smilesAtom += ((PiBonds) piBonds).ToOasis();
            }

            return smilesAtom;
        }

        /// <summary>
        /// A SMILESCodeProvider on nodesInfo overrides every notation. Otherwise Oasis and Daylight
        /// get qualifier-aware text, and any other notation gets the bare atom with no qualifiers.
        /// </summary>
        public static string SMILESCode(this IConnectedAtom node,
            NodeHelperGenerateSMILES<IConnectedAtom, CycleInfo<int>> nodesInfo)
        {
            if (nodesInfo.SMILESCodeProvider != null)
            {
                return nodesInfo.SMILESCodeProvider.GetSMILESCode(node);
            }

            SMILESNotationType notation = nodesInfo.SMILESType;

            switch (notation)
            {
                case SMILESNotationType.Oasis:
                {
                    return OasisFragmentSmiles(node, nodesInfo);
                }
                case SMILESNotationType.Daylight:
                {
                    return DaylightFragmentSmiles(node,
                        nodesInfo.AtomQualifiersContainer.DaylightQualifiers);
                }
            }

            return node.ToSMILES(notation, AtomQualifierList.NoQualifiers);
        }

        /// <summary>
        /// Visits one atom in the first walk; prevNode is the atom it was reached from, so the link
        /// back to it is not mistaken for a ring.
        /// </summary>
        public static void PreGetSmiles(this IConnectedAtom node,
            IConnectedAtom prevNode,
            NodeHelperGenerateSMILES<IConnectedAtom, CycleInfo<int>> nodesInfo)
        {
            // Depth is raised before it is stored, so a visit index stays distinct from the
            // unvisited value 0 as long as Depth does not start below zero.
            nodesInfo.Depth++;
            CycleInfo<int> currentNodeData = nodesInfo.GetInfo(node);
            currentNodeData.VistedIndex = nodesInfo.Depth;
            currentNodeData.Number = node.Number;
            
            foreach (var atomLink in node.Links)
            {
                CycleInfo<int> linkData = nodesInfo.GetInfo(atomLink.ToAtom);
                // A neighbour that already has a visit index and is not the parent closes a ring.
                // Each atom runs this check on entry, before its descendants are visited, so every
                // ring link is caught once, from its later-visited end. Each end then records the
                // other's index under the same ring number.
                if (linkData.VistedIndex != 0 && prevNode != atomLink.ToAtom)
                {
                    nodesInfo.RingNumber++;
                    linkData.AddCycleInfo(currentNodeData.VistedIndex, nodesInfo.RingNumber);
                    currentNodeData.AddCycleInfo(linkData.VistedIndex ,nodesInfo.RingNumber);
                }
            }
            // The visit index is read again for each neighbour, so an atom already reached through
            // an earlier branch of this loop is not entered twice.
            foreach (var atomLink in node.Links)
            {
                IConnectedAtom linkAtom = atomLink.ToAtom;
                CycleInfo<int> cycleInfo = nodesInfo.GetInfo(linkAtom);
             
                int VistedIndex = cycleInfo.VistedIndex;
                if (VistedIndex == 0)
                {
                    atomLink.ToAtom.PreGetSmiles(node, nodesInfo);
                }
            }
        }
        /// <summary>
        /// This emitting walk descends only into atoms whose VistedIndex reads 0, so atoms not yet
        /// emitted in this walk must read 0 here. It reads IsCyclicNode and the ring lists from the
        /// same nodesInfo.
        /// </summary>
        public static string GetSMILES(this IConnectedAtom node, IConnectedAtom prevNode,
            NodeHelperGenerateSMILES<IConnectedAtom, CycleInfo<int>> nodesInfo)
        {
            nodesInfo.Depth++;
            /******
           
             находит цикл
             **/
            CycleInfo<int> currentNodeData = nodesInfo.GetInfo(node);
            currentNodeData.VistedIndex = nodesInfo.Depth;

            string cycleOpenedCloseNode = "";
            // Ring closures are looked for only at atoms flagged cyclic. Every already-visited
            // neighbour other than the parent gets a new ring number: this atom writes the bond
            // plus the number, and the number is pushed onto the neighbour's DataList.
            if (currentNodeData.IsCyclicNode)
            {
                foreach (var atomLink in node.Links)
                {
                    IConnectedAtom linkAtom = atomLink.ToAtom;
                    int VistedIndex = nodesInfo.GetInfo(linkAtom).VistedIndex;
                    if (VistedIndex != 0 && linkAtom != prevNode)
                    {

                        nodesInfo.RingNumber++;

                        cycleOpenedCloseNode += atomLink.ToSMILES(node,nodesInfo.SMILESType) +
                                                $"[{nodesInfo.RingNumber}]";
                        // In a depth-first walk, such a neighbour is an ancestor still inside its
                        // own call. It reads DataList only after its children loop returns, so the
                        // number pushed here shows up in its text as a bare ring label without a
                        // bond.
                        nodesInfo.GetInfo(linkAtom).DataList.Add(nodesInfo.RingNumber);
                    }
                }

              
            }
           
            string result = string.Empty;
            string nodesProcess = string.Empty;

            // Each unvisited neighbour becomes a branch made of a bond plus a subtree. A branch is
            // wrapped in parentheses only when another branch follows it, so neighbours A, B and C
            // give (A...)(B...)C..., with the last branch left inline.
            foreach (var atomLink in node.Links)
            {
                IConnectedAtom linkAtom = atomLink.ToAtom;
                int VistedIndex = nodesInfo.GetInfo(linkAtom).VistedIndex;
                if (VistedIndex == 0)
                {
                    if (nodesProcess != string.Empty)
                    {
                        result += $"({nodesProcess})";
                    }

                    nodesProcess = atomLink.ToSMILES(node,nodesInfo.SMILESType) + atomLink.ToAtom.GetSMILES(node, nodesInfo);

                }
            }
            result += nodesProcess;

            string SMILESCyclicCode = string.Empty;
            IList<int> cycles = nodesInfo.GetInfo(node).DataList;
            foreach (var cycle in cycles)
            {
                SMILESCyclicCode += $"[{cycle}]";
            }
            // Output order is the atom code, then ring labels pushed by descendants, then ring
            // closures found at this atom, then the branches.
            return node.SMILESCode(nodesInfo) + SMILESCyclicCode + 
                cycleOpenedCloseNode + result;
        }
    }
}
