/*
 * Builds a molecular formula string for a molecular graph, writing salt counter-ions as
 * dot-separated suffixes. It counts hydrogens and non-hydrogen atoms. It takes metals from the
 * acid-salt matches and halogens from the amine-salt matches, moving those atoms from the main
 * counts into the suffix while adjusting hydrogens. It then writes carbon and hydrogen first when
 * carbon is present, followed by the remaining elements sorted by symbol.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Extensions
{
    public static class MolecularFormulaExtension
    {
        public static string MolecularFormula(this IAtomsGraph<IConnectedAtom> input)
        {
            StringBuilder resultBilder = new StringBuilder();
            var path = input.IsSaltOfAmines();
            var path2 = input.IsSaltOfAcids();
            Dictionary<ChemicalElement,int> metalls = new Dictionary<ChemicalElement, int>(); 
            Dictionary<ChemicalElement,int> halogenCounter = new Dictionary<ChemicalElement, int>(); 
            Dictionary<ChemicalElement,int> atomCounter = new Dictionary<ChemicalElement, int>(); 
            int hydrogenCount = 0;
            // Hydrogen atoms count one each. Every other atom adds its HydrogensImplicit, and
            // HydrogensExplicit is not read here.
            foreach (IConnectedAtom atom in input)
            {
                if (atom.IsHydrogenAtom) hydrogenCount++;
                else hydrogenCount += atom.HydrogensImplicit;
            }

                // An atom is counted once for every match that contains it, so overlapping matches
                // raise its tally more than once.
                foreach (var mapping in path2)
                {
                    foreach (var atom in mapping)
                    {
                        if (atom.Element.IsMetal())
                        {
                            if (!metalls.ContainsKey(atom.Element)) metalls.Add(atom.Element, 0);
                            metalls[atom.Element]++;
                        }
                        
                    }
                }

                foreach (var mapping in path)
                {
                    foreach (var atom in mapping)
                    {
                        if (atom.Element.IsHalogen())
                        {
                            if (!halogenCounter.ContainsKey(atom.Element)) halogenCounter.Add(atom.Element, 0);
                            halogenCounter[atom.Element]++;
                        }
                        
                       
                    }
                }

                // Hydrogen is kept out of this table, so the later Add of the hydrogen total
                // cannot meet an existing key.
                foreach (IConnectedAtom atom in input)
                {
                    if (atom.Element != ChemicalElement.Hydrogen){
                    if (!atomCounter.ContainsKey(atom.Element)) atomCounter.Add(atom.Element, 0);
                    atomCounter[atom.Element]++;}
                }

                
                StringBuilder metalSaltBuilder = new StringBuilder();
                // Each metal is removed from the main counts and written as a suffix, and one
                // hydrogen per metal atom is added back to the parent. For example, say the
                // acid-salt search yields one match holding the sodium of sodium acetate. C2 O2
                // Na1 with 3 hydrogens then becomes C2 O2 Na0 with 4 hydrogens.
                foreach (var pair in metalls)
                {
                    metalSaltBuilder.Append('.');
                    atomCounter[pair.Key] -= pair.Value;
                    metalSaltBuilder.Append(pair.Key.Symbol());
                    if (pair.Value >=2 )metalSaltBuilder.Append(pair.Value); 
                    hydrogenCount += pair.Value;
                }
                
                 // Each halogen leaves the main counts. While hydrogens remain, one hydrogen per
                 // halogen atom is taken from the parent. An H is written beside the halogen, in
                 // an order set by comparing the two enum values.
                 foreach (var pair in halogenCounter)
                 {
                    metalSaltBuilder.Append('.');
                    atomCounter[pair.Key] -= pair.Value;
                    if(hydrogenCount>0){
                        hydrogenCount -= pair.Value;
                        var atomType = pair.Key;
                        
                        if (atomType.CompareTo(ChemicalElement.Hydrogen)<0){
                            metalSaltBuilder.Append(pair.Key.Symbol());
                            
                            if(pair.Value>=2) metalSaltBuilder.Append(pair.Value); 
                            metalSaltBuilder.Append(ChemicalElement.Hydrogen.Symbol());}

                        else{
                            metalSaltBuilder.Append(ChemicalElement.Hydrogen.Symbol());
                            metalSaltBuilder.Append(pair.Key.Symbol());
                            if(pair.Value>=2) metalSaltBuilder.Append(pair.Value);
                        }
                            
                        
                    }
                }

                atomCounter.Add(ChemicalElement.Hydrogen, hydrogenCount);
                

            // When carbon is present, C and then H lead the formula and both are skipped in the
            // sorted loop below.
            bool isCarbon = false;
            if (atomCounter.ContainsKey(ChemicalElement.Carbon))
            {
                if (atomCounter[ChemicalElement.Carbon]>=2)
                    resultBilder.Append(ChemicalElement.Carbon.Symbol()+atomCounter[ChemicalElement.Carbon]);
                else if (atomCounter[ChemicalElement.Carbon] == 1)
                    resultBilder.Append(ChemicalElement.Carbon.Symbol());
                isCarbon = true;
            }

            if (isCarbon)
            {
                if(atomCounter.ContainsKey(ChemicalElement.Hydrogen))
                {
                    if (atomCounter[ChemicalElement.Hydrogen]>=2)
                        resultBilder.Append(ChemicalElement.Hydrogen.Symbol()+atomCounter[ChemicalElement.Hydrogen]);
                    else if (atomCounter[ChemicalElement.Hydrogen] == 1)
                        resultBilder.Append(ChemicalElement.Hydrogen.Symbol());    
                }
            }

            // Sorts ascending by element symbol. A count of one prints without a digit, and a
            // count of zero prints nothing, such as a metal moved wholly to the suffix.
            var listOrderedByValueDescending = atomCounter.OrderBy(z => z.Key.Symbol());
            foreach (var atom in listOrderedByValueDescending)
            {
                if (isCarbon && (atom.Key == ChemicalElement.Carbon || atom.Key == ChemicalElement.Hydrogen))
                    continue;
                if (atom.Value >= 2)
                    resultBilder.Append(atom.Key.Symbol() + atom.Value);
                else if (atom.Value == 1)
                    resultBilder.Append(atom.Key.Symbol());
                
            }

            // The salt suffix goes last, so the sodium acetate example ends as C2H4O2.Na.
            string metalSalt = metalSaltBuilder.ToString();
            if (!string.IsNullOrEmpty(metalSalt)) resultBilder.Append(metalSalt);
            string result = resultBilder.ToString();
            return result;
        }
    }
}
