/*
 * Builds the qualifier lists that are fed into QualifierLibrary. LoadSMILESQualifiers yields
 * charges, hydrogens, parity, radicals, isotopes and chemical class. LoadScreenQualifiers starts
 * from that set and adds hybridization, valence, aromaticity, ring membership, pi bond and heavy
 * atom qualifiers. Many kinds are generated from each enum member that reports itself parsable.
 * QualifierLibrary keeps the first qualifier for a repeated Oasis key, so the SMILES qualifiers,
 * loaded first, take precedence over the later kinds.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations.Parsable;
using RENDALOR.MolGraph.SMILES.Parsable.Entry;

namespace RENDALOR.MolGraph.SMILES.Parsable.ParseLibrary
{
    internal class QualifierLibraryLoaders
    {
        public static IEnumerable<IQualifierParsable> LoadScreenQualifiers()
        {
            var result = new List<IQualifierParsable>();

            result.AddRange(LoadSMILESQualifiers());
            foreach (Hybridization value in Enum.GetValues(typeof(Hybridization)))
            {
                if (value.IsParsable())
                {
                    result.Add(new HybridizationQualifiers(value));
                }
            }

            // Valence states are not filtered by IsParsable, so every member becomes a qualifier.
            foreach (ValentStates value in Enum.GetValues(typeof(ValentStates)))
            {
                result.Add(new ValentQualifier(value));
            }

            // Enum.GetValues lists one entry per named member, so members sharing a value would
            // repeat; Distinct keeps each value only once.
            foreach (Aromatic value in Enum.GetValues<Aromatic>().Distinct())
            {
                if (value.IsParsable())
                {
                    result.Add(new AromaticQualifier(value.ToOasis(), value));
                }
            }

            foreach (CyclicMembership value in Enum.GetValues(typeof(CyclicMembership)))
            {
                if (value.IsParsable())
                {
                    result.Add(new CyclicMembershipQualifier(value));
                }
            }

            foreach (PiBonds value in Enum.GetValues(typeof(PiBonds)))
            {
                if (value.IsParsable())
                {
                    result.Add(new PiBondsQualifier(value));
                }
            }
            foreach (HeavyAtom value in Enum.GetValues(typeof(HeavyAtom)))
            {
                if (value.IsParsable())
                {
                    result.Add(new HeavyAtomQualifier(value));
                }
            }

            return result;
        }

        public static IEnumerable<IQualifierParsable> LoadSMILESQualifiers()
        {

            var result = new List<IQualifierParsable>();

            // Each charge except NoCharge is registered under two spellings: its Daylight form,
            // and then either an explicit "+1" or "-1" for a unit charge or the repeated-sign form
            // for any other charge.
            foreach (Charges charges in Enum.GetValues<Charges>().Distinct())
            {
                if (charges != Charges.NoCharge)
                {
                    result.Add(new ChargeQualifier(charges.ToDaylight(), charges));

                    switch (charges)
                    {
                        case Charges.Positive1:
                        {
                            result.Add(new ChargeQualifier("+1", charges));
                            break;
                        }
                        case Charges.Negative1:
                        {
                            result.Add(new ChargeQualifier("-1", charges));
                            break;
                        }
                        default:
                        {
                            result.Add(new ChargeQualifier(charges.ToRepeatingSign(), charges));
                            break;
                        }
                    }
                }
            }

            foreach (Hydrogens hydrogen in Enum.GetValues(typeof(Hydrogens)))
            {
                if (hydrogen.IsParsable())
                {
                    result.Add(new HydrogenQualifiers(hydrogen));
                }
            }
            // A parameterless hydrogen qualifier is added once, alongside the per-value ones.
            result.Add(new HydrogenQualifiers());


            foreach (Parity value in Enum.GetValues<Parity>().Distinct())
            {
                if (value.IsParsable())
                {
                    result.Add(new ParityQualifier(value));
                }
            }

            foreach (Radical value in Enum.GetValues<Radical>().Distinct())
            {
                if (value.IsParsable())
                {
                    result.Add(new RadicalQualifier(value));
                }
            }
            // The isotope qualifier receives the member name "Defined" as its text.
            result.Add(new IsotopesQualifier(Isotope.Defined.ToString()));
            result.Add(new ChemicalClass());
            return result;
        }

        /// <summary>
        /// No bond qualifiers are defined, so callers get an empty list.
        /// </summary>
        public static IEnumerable<IQualifierParsable> LoadBondQualifiers()
        {
            return new List<IQualifierParsable>();
        }
    }
}
