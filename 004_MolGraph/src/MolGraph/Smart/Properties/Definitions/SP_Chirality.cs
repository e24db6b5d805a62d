using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;

namespace RENDALOR.MolGraph.Smart
{
    namespace SmartPropertyDefinitions
    {
        namespace Properties
        {
            /// <summary>
            /// Chirality of a bracket atom (@, @@, @AL1, @SP2, @TB1, @OH2, ...).
            /// </summary>
            public class SP_Chirality : SmartProperty
            {
                private static readonly Parity[] Chiral =
                {
                    Parity.ThetraedralA, Parity.ThetraedralAA, Parity.AleneA, Parity.AleneAA, Parity.SqPlanarUShape,
                    Parity.SqPlanar4Shape, Parity.SqPlanarZShape, Parity.BipiramydalA, Parity.BipiramydalAA,
                    Parity.OctaedralA, Parity.OctaedralAA,
                };

                public SP_Chirality() : base("@", SmartPropertyFormat.Key)
                {
                    Category = SmartPropertyCategory.Chirality;
                    Alignment = SmartPropertyAlignment.AfterElementIdentity;
                    CanBeNegated = false;
                    DefaultValue = (int)Parity.ThetraedralA;
                    Value = DefaultValue;
                }

                public Parity GetParity() => (Parity)Value;

                public int GetIntParity() => Value;

                /// <summary> The chiral parities this property can take. </summary>
                public IEnumerable<Parity> GetParityList() => Chiral;

                public void InitFromParity(Parity parity)
                {
                    Value = (int)parity;
                }

                /// <summary> Reads the longest chirality token at the start of the text. </summary>
                public override bool ParseOverride(string input, out int value, out int position)
                {
                    value = FallbackToDefault;
                    position = 0;
                    var text = "@" + input;
                    foreach (var parity in Chiral.OrderByDescending(x => x.ToDayligth().Length))
                    {
                        var token = parity.ToDayligth();
                        if (text.StartsWith(token))
                        {
                            value = (int)parity;
                            position = token.Length - 1;
                            return true;
                        }
                    }
                    return false;
                }

                protected override bool CanMatchOverride(IAtom other)
                {
                    return other.Parity != Parity.None && other.Parity != Parity.Unspecified;
                }

                public override string ToString() => GetParity().ToDayligth();

                public override ISmartProperty Determine(IConnectedAtom atom)
                {
                    if (atom.Parity.ToDayligth() != string.Empty)
                    {
                        var property = new SP_Chirality();
                        property.InitFromParity(atom.Parity);
                        return property;
                    }
                    return new NoDefinedProperty();
                }

                public override object Clone()
                {
                    return new SP_Chirality { Value = Value };
                }
            }
        }
    }
}
