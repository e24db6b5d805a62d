/*
 * Represents the radical property, written as "e" with an optional number. It matches when the
 * atom's Radical value as an integer equals Value, and a bare "e" stores the default of 1.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Smart;
using RENDALOR.MolGraph.Smart.SmartPropertyDefinitions;

namespace RENDALOR.MolGraph.Smart
{
    namespace SmartPropertyDefinitions
    {
        namespace Properties
        {
            public class SP_Radical : SmartProperty
            {

                public SP_Radical() : base("e", SmartPropertyFormat.Pair)
                {
                    Category = SmartPropertyCategory.Radical;
                }

                protected override bool CanMatchOverride(IAtom other)
                {
                    return Value == (int)other.Radical;
                }

                public override object Clone()
                {
                    // Copies Value but not IsNegated.
                    return new SP_Radical() { Value = Value };
                }

                public override ISmartProperty Determine(IConnectedAtom atom)
                {
                    // Only atoms with a positive Radical value get a property.
                    if (atom.Radical > 0)
                        return new SP_Radical() { Value = (int)atom.Radical };
                    return new NoDefinedProperty();
                }
            }
        }
    }
}
