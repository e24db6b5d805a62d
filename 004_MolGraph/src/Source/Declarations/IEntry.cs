/*
 * Pairs a string key with an integer value; both default to an empty key and zero, and only
 * subclasses may reassign Number.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;

using RENDALOR.MolGraph.Declarations.Extesions;

namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{
    public class NumEntry : StringEntry
    {
        public int Number { get; protected set; }

        public NumEntry(string key = "", int number = 0) : base(key)
        {
            Number = number;
        }
    }
}
