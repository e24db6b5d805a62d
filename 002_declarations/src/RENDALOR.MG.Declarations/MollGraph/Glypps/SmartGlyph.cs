/*
 * Tests an atom's aromatic flag against a query aromaticity: Any accepts both kinds, Aromatic
 * accepts only aromatic atoms, and Aliphatic accepts only non-aromatic ones.
 */
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Parsable;

namespace RENDALOR.MolGraph.Declarations.Search
{
    public static class SmartAtomAromaticityExt
    {
        public static bool Match(this SmartAtomAromacity aromaticity, bool aromatic)
        {
            return aromaticity == SmartAtomAromacity.Any ||
                (aromatic ? aromaticity == SmartAtomAromacity.Aromatic : aromaticity == SmartAtomAromacity.Aliphatic);
        }
    }
}
