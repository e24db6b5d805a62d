/*
 * Two key-only SMARTS primitives, "a" and "A", test an atom's Aromatic flag in opposite senses.
 * Determine reads the flag from a molecule atom and returns a fresh primitive only when the atom
 * is in that state, else NoDefinedProperty. So for any atom exactly one of the two Determine calls
 * yields a defined property.
 */
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Smart
{
    namespace SmartPropertyDefinitions
    {
        namespace Properties
        {
            /// <summary> a: aromatic atom </summary>
            public class SP_Aromatic : SmartProperty
            {
                public SP_Aromatic() : base("a", SmartPropertyFormat.Key)
                {
                    Category = SmartPropertyCategory.Aromatic;
                }

                protected override bool CanMatchOverride(IAtom other)
                {
                    return other.Aromatic;
                }

                public override object Clone()
                {
                    // The copy keeps Value and IsNegated; the key, format and category are set
                    // again by the constructor.
                    return new SP_Aromatic { Value = Value, IsNegated = IsNegated };
                }

                public override ISmartProperty Determine(IConnectedAtom atom)
                {
                    if (atom.Aromatic)
                        return new SP_Aromatic();
                    return new NoDefinedProperty();
                }
            }

            /// <summary> A: aliphatic atom </summary>
            public class SP_Aliphatic : SmartProperty
            {
                public SP_Aliphatic() : base("A", SmartPropertyFormat.Key)
                {
                    Category = SmartPropertyCategory.Aliphatic;
                }

                protected override bool CanMatchOverride(IAtom other)
                {
                    // Any atom whose Aromatic flag is false counts as aliphatic, whatever its
                    // element.
                    return !other.Aromatic;
                }

                public override object Clone()
                {
                    return new SP_Aliphatic { Value = Value, IsNegated = IsNegated };
                }

                public override ISmartProperty Determine(IConnectedAtom atom)
                {
                    if (!atom.Aromatic)
                        return new SP_Aliphatic();
                    return new NoDefinedProperty();
                }
            }
        }
    }
}
