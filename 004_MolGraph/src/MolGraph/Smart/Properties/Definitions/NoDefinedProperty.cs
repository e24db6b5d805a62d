/*
 * Placeholder returned by Determine when an atom has no value for a category. It prints as an
 * empty string and never matches, and Clone and Determine hand back the same instance rather than
 * a copy.
 */
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Smart
{
    namespace SmartPropertyDefinitions
    {
        namespace Properties
        {
            class NoDefinedProperty : SmartProperty
            {
                public override string ToString()
                {
                    return string.Empty;
                }

                public NoDefinedProperty() : base("", SmartPropertyFormat.Key)
                {

                }

                public override object Clone()
                {
                    return this;

                }

                public override ISmartProperty Determine(IConnectedAtom atom)
                {
                    return this;
                }

                protected override bool CanMatchOverride(IAtom other)
                {
                    return false;
                }
            }
        }
    }
}
