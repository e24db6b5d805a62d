/*
 * Parses, writes and matches the chirality primitive that follows '@' in a bracket atom, holding a
 * Parity cast to int in Value. Parsing reads what follows the key and reports how many characters
 * it used. Matching and writing both pass parities through Written, so the three-neighbour
 * tetrahedral forms compare and print as their four-neighbour forms. Determine copies a molecule
 * atom's parity into a new primitive when that parity has a Daylight text.
 */
using System;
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
            /// Chirality primitive (@, @@, @TH1, @AL1, @SP1, @TB1, @OH1 ...) holding a <see cref="Parity"/>.
            /// </summary>
            public class SP_Chirality : SmartProperty
            {
                /// <summary>
                /// Parities the parser tries for long codes, in this order; GetParityList returns
                /// the same array.
                /// </summary>
                private static readonly Parity[] DaylightParities =
                {
                    Parity.ThetraedralA, Parity.ThetraedralAA, Parity.AleneA, Parity.AleneAA,
                    Parity.SqPlanarUShape, Parity.SqPlanar4Shape, Parity.SqPlanarZShape,
                    Parity.BipiramydalA, Parity.BipiramydalAA, Parity.OctaedralA, Parity.OctaedralAA
                };

                /// <summary> The tetrahedral parity of an atom with a hydrogen as written (4 neighbours) </summary>
                private static Parity Written(Parity parity)
                {
                    switch (parity)
                    {
                        case Parity.Thetraedral3A: return Parity.ThetraedralA;
                        case Parity.Thetraedral3AA: return Parity.ThetraedralAA;
                    }
                    return parity;
                }

                public SP_Chirality() : base("@", SmartPropertyFormat.Pair)
                {
                    Category = SmartPropertyCategory.Chirality;
                    // An '@' with nothing recognised after it means ThetraedralA, so a new
                    // primitive starts there.
                    DefaultValue = (int)Parity.ThetraedralA;
                    Value = DefaultValue;
                }

                public Parity GetParity()
                {
                    return (Parity)Value;
                }

                public int GetIntParity()
                {
                    return Value;
                }

                public IEnumerable<Parity> GetParityList()
                {
                    return DaylightParities;
                }

                public void InitFromParity(Parity parity)
                {
                    Value = (int)parity;
                }

                public override bool ParseOverride(string input, out int value, out int position)
                {
                    // the key '@' is taken already
                    if (input.StartsWith("@"))
                    {
                        // Input begins after the key, so a second '@' gives ThetraedralAA and uses
                        // one character.
                        value = (int)Parity.ThetraedralAA;
                        position = 1;
                        return true;
                    }
                    // Each listed parity whose Daylight text is longer than two characters is
                    // tried by that text without its first character, in array order; the first
                    // prefix match wins and its length is the position.
                    foreach (var parity in DaylightParities.Where(x => x.ToDayligth().Length > 2))
                    {
                        string code = parity.ToDayligth().Substring(1);
                        if (input.StartsWith(code))
                        {
                            value = (int)parity;
                            position = code.Length;
                            return true;
                        }
                    }
                    if (input.StartsWith("TH1") || input.StartsWith("TH2"))
                    {
                        // The third character picks the form: "TH2" gives ThetraedralAA, with
                        // three characters used.
                        value = (int)(input[2] == '1' ? Parity.ThetraedralA : Parity.ThetraedralAA);
                        position = 3;
                        return true;
                    }
                    // Anything else is a plain '@' meaning ThetraedralA with nothing consumed, so
                    // this parser always returns true.
                    value = (int)Parity.ThetraedralA;
                    position = 0;
                    return true;
                }

                protected override bool CanMatchOverride(IAtom other)
                {
                    // Both sides go through Written, so an atom stored as Thetraedral3A matches a
                    // query holding ThetraedralA, and the same holds for the AA pair.
                    return Written(other.Parity) == Written(GetParity());
                }

                public override string ToString()
                {
                    string text = CanBeNegated && IsNegated ? "!" : "";
                    return text + Written(GetParity()).ToDayligth();
                }

                public override object Clone()
                {
                    return new SP_Chirality { Value = Value, IsNegated = IsNegated };
                }

                public override ISmartProperty Determine(IConnectedAtom atom)
                {
                    // The test uses the normalised parity, but the new primitive keeps the atom's
                    // raw parity; Written is applied again whenever it is matched or written.
                    if (Written(atom.Parity).ToDayligth() != string.Empty)
                        return new SP_Chirality { Value = (int)atom.Parity };
                    return new NoDefinedProperty();
                }
            }
        }
    }
}
