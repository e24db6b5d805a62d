/*
 * Atom table entry keyed by its symbol and numbered by its element; it counts as aromatic when the
 * symbol equals its lowercase form, so "c" is aromatic and "Cl" is not.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Parsable;

namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{
    public class AtomEntry : NumEntry, IAtomParsable
    {
        public bool Aromatic { get; internal set; }
        public string Symbol => Key;
        public ChemicalElement Element { get; set; }

        public AtomEntry(string symbol, ChemicalElement element) : base(symbol, (int)element) 
        { 
            Element = element;           
            Aromatic = symbol == symbol.ToLower();
        }
    }
}
