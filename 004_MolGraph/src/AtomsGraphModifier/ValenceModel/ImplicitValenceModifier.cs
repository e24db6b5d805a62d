/*
 * Works out atom valences from a static per-element table of allowed valences, keyed by element
 * and then by formal charge. CalculateExplicitValence adds up bond orders and explicit hydrogens.
 * CalculateValence passes that sum, plus the absolute charge when the instance is configured to
 * count it, to the element's ImplicitValenceCalculator. Modify writes the result into each atom's
 * ValentState, and CalculateImplicitHydrogens derives hydrogen counts from the same two numbers.
 * The static constructor must build the table before RedirectElements aliases heavier elements
 * onto it, so every instance and every aliased element shares the same calculator objects.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.AtomValidation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.MolGraph.ValenceModel
{
    public partial class ImplicitValenceModifier
    : ModifierBaseImplcs, IDefineAtomImplicitQualifiers, IAtomValentStates
    {
        /// <summary>
        /// Set in the constructor; when true, the atom's absolute formal charge is added to the
        /// explicit valence before the calculator sees it.
        /// </summary>
        private readonly Boolean _countChargeAsUsedValence;
        /// <summary>
        /// Aromatic single-bond definition supplied at construction and kept for the instance.
        /// </summary>
        private readonly IAromaticAtomSingleBonds _aromaticAtomSingleB;

        /// <summary>
        /// Shared by all instances; several keys point at the same calculator object after
        /// RedirectElements, so a change to one calculator is seen through every key aliased to it.
        /// </summary>
        private static readonly Dictionary<ChemicalElement, ImplicitValenceCalculator> _calculators;

        /// <summary>
        /// Flag captured from the constructor argument of the same meaning; it cannot change after
        /// construction.
        /// </summary>
        public Boolean DefineOnlyExplictyDefinedAtom { get; }

        /// <summary>
        /// Uses the indexer rather than Add, so it overwrites any existing entry instead of
        /// throwing on duplicates; it reads the source keys, so those must already be in the table
        /// or a KeyNotFoundException is thrown.
        /// </summary>
        private static void RedirectElements()
        {
            // Alkali metals reuse the hydrogen calculator: neutral gives valence 1 and charge +1
            // gives 0, so Na+ ends with no bonds expected.
            _calculators[ChemicalElement.Lithium] = _calculators[ChemicalElement.Hydrogen]; // 3
            _calculators[ChemicalElement.Sodium] = _calculators[ChemicalElement.Hydrogen]; // 11
            _calculators[ChemicalElement.Potassium] = _calculators[ChemicalElement.Hydrogen]; // 19
            _calculators[ChemicalElement.Rubidium] = _calculators[ChemicalElement.Hydrogen];// 37
            _calculators[ChemicalElement.Cesium] = _calculators[ChemicalElement.Hydrogen];// 55
            _calculators[ChemicalElement.Francium] = _calculators[ChemicalElement.Hydrogen];// 87

            // Alkaline earth metals reuse beryllium's rows: 2 when neutral, 1 at +1, 0 at +2.
            _calculators[ChemicalElement.Magnesium] = _calculators[ChemicalElement.Beryllium];// 12
            _calculators[ChemicalElement.Calcium] = _calculators[ChemicalElement.Beryllium];
            _calculators[ChemicalElement.Strontium] = _calculators[ChemicalElement.Beryllium];
            _calculators[ChemicalElement.Barium] = _calculators[ChemicalElement.Beryllium];
            _calculators[ChemicalElement.Radium] = _calculators[ChemicalElement.Beryllium];

            // The heaviest chalcogen and halogen share the calculator object of the element above
            // them, not a copy.
            _calculators[ChemicalElement.Polonium] = _calculators[ChemicalElement.Tellurium];// 84
            _calculators[ChemicalElement.Astatine] = _calculators[ChemicalElement.Iodine];// 85
        }

        /// <summary>
        /// Static and independent of instance settings, so charge is never included here; see
        /// CalculateValence for the charge-aware sum.
        /// </summary>
        public static Int32 CalculateExplicitValence(IEditableConnectedAtom atom)
        {
            // Kept as Double so aromatic half-orders add up before truncation, e.g. two aromatic
            // bonds give 3.0 rather than 2.
            Double chemicalAtomValence = 0;
            foreach (IEditableAtomLink bond in atom.Links)
            {
                // Any bond type not matched by a case adds nothing to the sum.
                switch (bond.Bond)
                {
                    case BondType.SingleStereoUp:
                    case BondType.SingleAny:
                    case BondType.SingleCisTrans:
                    case BondType.SingleOrDouble:
                    case BondType.SingleOrAromatic:
                    case BondType.Up:
                    case BondType.Down:
                        // Stereo, query and either-or single bond types all count as order 1.
                        chemicalAtomValence += 1;
                        break;
                    case BondType.Double:
                    case BondType.DoubleCisTrans:
                    case BondType.DoubleTriangle:
                        chemicalAtomValence += 2;
                        break;
                    case BondType.Triple:
                        chemicalAtomValence += 3;
                        break;
                    // Aromatic bonds count 1.5; a carbon with three aromatic bonds reaches 4.5 and
                    // is truncated to 4 below.
                    case BondType.Aromatic:
                        chemicalAtomValence += 1.5;
                        break;
                }
            }
            // add hydrogens to valence
            chemicalAtomValence += atom.HydrogensExplicit;


            // The cast truncates toward zero: two aromatic bonds plus one explicit hydrogen is 3.0
            // + 1 = 4, while one aromatic bond alone gives 1.5, which becomes 1.
            return (Int32)chemicalAtomValence;

        }


        /// <summary>
        /// Returns false and leaves calculator null when the element has no entry, including
        /// elements neither added nor redirected.
        /// </summary>
        public Boolean GetCalculator(IAtom atom, out ImplicitValenceCalculator calculator)
        {
            return _calculators.TryGetValue(atom.Element, out calculator);
        }
        /// <summary>
        /// Elements without a calculator fall through with the explicit valence unchanged, so for
        /// them the implicit hydrogen count works out to zero.
        /// </summary>
        public Int32 CalculateValence(IAtom atom, Int32 explicitValence)
        {
            Int32 valence = explicitValence;
            ImplicitValenceCalculator calculator;
            if (_calculators.TryGetValue(atom.Element, out calculator))
            {
                valence = calculator.Calculate(atom, explicitValence);
            }
            return valence;
        }

        /// <summary>
        /// Builds the input in two steps: the bond-order sum, then optionally the absolute charge;
        /// e.g. an atom with charge -1 and two single bonds passes 3 when charge counting is on and
        /// 2 when off.
        /// </summary>
        public Int32 CalculateValence(IEditableConnectedAtom atom)
        {
            // The cast drops any fraction of the charge before it is used.
            Int32 charge = (Int32)atom.Charge;
            var valenceExplicit = CalculateExplicitValence(atom);
            if (_countChargeAsUsedValence)
            {
                valenceExplicit += (Int32)System.Math.Abs(charge);
            }

            // Resolves to the IAtom overload, since the explicit valence is already an Int32.
            Int32 totalValence = CalculateValence(atom, valenceExplicit);
            return totalValence;
        }

        /// <summary>
        /// Returns null instead of throwing when the valence calculation raises ValenceException;
        /// any other exception still propagates.
        /// </summary>
        public Int32? CalculateImplicitHydrogens(IEditableConnectedAtom atom)
        {
            try
            {
                // The explicit valence is computed again here without the charge term, even when
                // the instance counts charge inside CalculateValence.
                Int32 explicitValence = CalculateExplicitValence(atom);
                Int32 valence = CalculateValence(atom);

                // Clamped at zero so an atom with more bonds than its computed valence reports no
                // hydrogens rather than a negative count; e.g. valence 4 against explicit 3 gives
                // 1.
                return System.Math.Max(0, valence - explicitValence);
            }
            catch (ValenceException)
            {
                // null marks an atom whose valence could not be determined, as distinct from zero
                // hydrogens.
                return null;
            }
        }

        /// <summary>
        /// Returns null for elements not in the table; otherwise the calculator picks the value
        /// from the row for the atom's integer charge.
        /// </summary>
        public Int32? NormalValence(IAtom atom)
        {
            ImplicitValenceCalculator calculator;
            if (GetCalculator(atom, out calculator))
                return calculator.NormalValency((Int32)atom.Charge);
            return null;
        }

        /// <summary>
        /// Each atom is processed in enumeration order with no catch, so a ValenceException stops
        /// the loop and leaves later atoms unassigned.
        /// </summary>
        public override void Modify(IEditableAtomsGraph container)
        {
            foreach (IEditableConnectedAtom atom in container)
            {
                // The integer valence is cast straight to the ValentStates enum, so the enum
                // values must line up numerically with valence counts.
                atom.ValentState = (Declarations.AtomQualifiers.ValentStates)CalculateValence(atom);
            }
        }
        public override String Description()
        {
            return ("Assigns ValentState to atoms");
        }

        /// <summary>
        /// True only for Silicon; every other element yields false.
        /// </summary>
        private Boolean ShouldAssignImplicitHydrogens(ChemicalElement element)
        {
            return element == ChemicalElement.Silicon;
        }

        /// <summary>
        /// Silently does nothing for an element without a calculator; otherwise it acts on the
        /// shared static calculator, so it reaches every key aliased to it and every instance of
        /// this class.
        /// </summary>
        protected void Patch(ChemicalElement element, Int32 charge, Int32[] valencies)
        {
            ImplicitValenceCalculator calculator;
            // Note that patching Hydrogen, for example, also reaches the alkali metals redirected
            // to the same object.
            if (_calculators.TryGetValue(element, out calculator))
            {
                calculator.Patch(charge, valencies);
            }
        }

        /// <summary>
        /// Each row maps a formal charge to its allowed valences; Add throws on a repeated element,
        /// so each element appears once and aliases go through RedirectElements at the end.
        /// </summary>
        static ImplicitValenceModifier()
        {
            // Static constructors run once per AppDomain before first use, so the table is
            // complete before any instance method reads it.
            _calculators = new Dictionary<ChemicalElement, ImplicitValenceCalculator>();

            // Hydrogen: neutral bonds once, a proton (+1) bonds zero times.
            _calculators.Add(ChemicalElement.Hydrogen, new ImplicitValenceCalculator(ChemicalElement.Hydrogen,
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            { 0, new Int32[]{ 1 }},
                            { 1, new Int32[]{ 0 }},
                }));
            _calculators.Add(ChemicalElement.Beryllium, new ImplicitValenceCalculator(ChemicalElement.Beryllium, // 4
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            { 0, new Int32[] { 2 }},
                            { 1, new Int32[] { 1 }},
                            { 2, new Int32[]{ 0 }},
                }));

            // Rows shift with charge as if the atom became its neighbour in the period: B- gets 4,
            // like neutral carbon.
            _calculators.Add(ChemicalElement.Boron, new ImplicitValenceCalculator(ChemicalElement.Boron,
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            {-4, new Int32[]{ 1 }},
                            {-3, new Int32[]{ 2 }},
                            {-2, new Int32[]{ 3, 5 }},
                            {-1, new Int32[]{ 4 }},
                            { 0, new Int32[]{ 3 }},
                            { 1, new Int32[]{ 2 }},
                            { 2, new Int32[]{ 1 }},
                }));

            // Same shift: C- gets {3, 5} like neutral nitrogen, and C+ gets 3 like neutral boron.
            _calculators.Add(ChemicalElement.Carbon, new ImplicitValenceCalculator(ChemicalElement.Carbon, // 6
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            {-3, new Int32[]{ 1 }},
                            {-2, new Int32[]{ 2 }},
                            {-1, new Int32[]{ 3, 5 }},
                            { 0, new Int32[]{ 4 }},
                            { 1, new Int32[]{ 3 }},
                            { 2, new Int32[]{ 2 }},
                            { 3, new Int32[]{ 1 }},
                }));
            // Neutral nitrogen allows 3 or 5; N+ takes carbon's 4, and N- takes oxygen's 2.
            _calculators.Add(ChemicalElement.Nitrogen, new ImplicitValenceCalculator(ChemicalElement.Nitrogen, // 7
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            {-2, new Int32[]{ 1 }},
                            {-1, new Int32[]{ 2 }},
                            { 0, new Int32[]{ 3, 5 }},
                            { 1, new Int32[]{ 4 }},
                            { 2, new Int32[]{ 3 }},
                            { 3, new Int32[]{ 2 }},
                            { 4, new Int32[]{ 1 }},
                }));
            // O- has valence 1, so a hydroxide-like oxygen with one bond gets no implicit
            // hydrogen; O+ takes nitrogen's {3, 5}.
            _calculators.Add(ChemicalElement.Oxygen, new ImplicitValenceCalculator(ChemicalElement.Oxygen, // 8
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            {-2, new Int32[]{ 0 }},
                            {-1, new Int32[]{ 1 }},
                            { 0, new Int32[]{ 2 }},
                            { 1, new Int32[]{ 3, 5 }},
                            { 2, new Int32[]{ 4 }},
                            { 3, new Int32[]{ 3 }},
                            { 4, new Int32[]{ 2 }},
                            { 5, new Int32[]{ 1 }},
                }));
            // F- has valence 0, so a free fluoride expects no bonds.
            _calculators.Add(ChemicalElement.Fluorine, new ImplicitValenceCalculator(ChemicalElement.Fluorine, // 9
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                                {-1, new Int32[]{ 0 }},
                                { 0, new Int32[]{ 1 }},
                                { 1, new Int32[]{ 2 }},
                                { 2, new Int32[]{ 3, 5 }},
                                { 3, new Int32[]{ 4 }},
                                { 4, new Int32[]{ 3 }},
                                { 5, new Int32[]{ 2 }},
                                { 6, new Int32[]{ 1 }},
                }));

            // Keys need not be in order; a Dictionary looks rows up by charge, not position.
            _calculators.Add(ChemicalElement.Aluminum, new ImplicitValenceCalculator(ChemicalElement.Aluminum, // 13
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            {-4, new Int32[]{ 1, 3, 5, 7 }},
                            {-3, new Int32[]{ 2, 4, 6 }},
                            {-2, new Int32[]{ 3, 5 }},
                            {-1, new Int32[]{ 4 }},
                            { 0, new Int32[]{ 3 }},
                            { 4, new Int32[]{ 3 }},

                            { 1, new Int32[]{ 2 }},
                            { 2, new Int32[]{ 1 }},
                            { 3, new Int32[]{ 0 }},


                }));
            // Higher negative charges list several odd or even valences, mirroring the rows of the
            // group 15–17 elements.
            _calculators.Add(ChemicalElement.Silicon, new ImplicitValenceCalculator(ChemicalElement.Silicon, // 14
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            {-3, new Int32[]{ 1, 3, 5, 7 }},
                            {-2, new Int32[]{ 2, 4, 6 }},
                            {-1, new Int32[]{ 3, 5 }},
                            { 0, new Int32[]{ 4 }},
                            { 1, new Int32[]{ 3 }},
                            { 2, new Int32[]{ 2 }},
                            { 3, new Int32[]{ 1 }},
                }));
            _calculators.Add(ChemicalElement.Phosphorus, new ImplicitValenceCalculator(ChemicalElement.Phosphorus, // 15
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            {-2, new Int32[]{ 1, 3, 5, 7 }},
                            {-1, new Int32[]{ 2, 4, 6 }},
                            { 0, new Int32[]{ 3, 5 }},
                            { 1, new Int32[]{ 4 }},
                            { 2, new Int32[]{ 3 }},
                            { 3, new Int32[]{ 2 }},
                            { 4, new Int32[]{ 1 }},
                }));
            // Neutral sulfur accepts 2, 4 or 6; S2- allows 0 or 4.
            _calculators.Add(ChemicalElement.Sulfur, new ImplicitValenceCalculator(ChemicalElement.Sulfur, // 16
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            {-2, new Int32[]{ 0, 4 }},
                            {-1, new Int32[]{ 1, 3, 5, 7 }},
                            { 0, new Int32[]{ 2, 4, 6 }},
                            { 1, new Int32[]{ 3, 5 }},
                            { 2, new Int32[]{ 4 }},
                            { 3, new Int32[]{ 3 }},
                            { 5, new Int32[]{ 1 }},
                }));
            // Neutral chlorine allows the odd valences 1 through 7; Cl- has 0.
            _calculators.Add(ChemicalElement.Chlorine, new ImplicitValenceCalculator(ChemicalElement.Chlorine,// 17
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            {-1, new Int32[]{ 0 }},
                            { 0, new Int32[]{ 1, 3, 5, 7 }},
                            { 1, new Int32[]{ 2, 4, 6 }},
                            { 2, new Int32[]{ 3, 5 }},
                            { 3, new Int32[]{ 4 }},
                            { 4, new Int32[]{ 3 }},
                            { 5, new Int32[]{ 2 }},
                            { 6, new Int32[]{ 1 }},
                }));
            _calculators.Add(ChemicalElement.Gallium, new ImplicitValenceCalculator(ChemicalElement.Gallium,// 31
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            {-4, new Int32[]{ 1, 3, 5, 7 }},
                            {-3, new Int32[]{ 2, 4, 6 }},
                            {-2, new Int32[]{ 3, 5 }},
                            {-1, new Int32[]{ 4 }},
                            { 0, new Int32[]{ 3 }},
                            { 2, new Int32[]{ 1 }},
                            { 3, new Int32[]{ 0 }},
                }));
            _calculators.Add(ChemicalElement.Arsenic, new ImplicitValenceCalculator(ChemicalElement.Arsenic,// 33
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            {-2, new Int32[]{ 1, 3, 5, 7 }},
                            {-1, new Int32[]{ 2, 4, 6 }},
                            { 0, new Int32[]{ 3, 5 }},
                            { 1, new Int32[]{ 4 }},
                            { 2, new Int32[]{ 3 }},
                            { 3, new Int32[]{ 2 }},
                            { 4, new Int32[]{ 1 }},
                }));
            _calculators.Add(ChemicalElement.Selenium, new ImplicitValenceCalculator(ChemicalElement.Selenium, // 34
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            {-1, new Int32[]{ 1, 3, 5, 7 }},
                            { 0, new Int32[]{ 2, 4, 6 }},
                            { 1, new Int32[]{ 3, 5 }},
                            { 2, new Int32[]{ 4 }},
                            { 3, new Int32[]{ 3 }},
                            { 4, new Int32[]{ 2 }},
                            { 5, new Int32[]{ 1 }},
                }));
            _calculators.Add(ChemicalElement.Bromine, new ImplicitValenceCalculator(ChemicalElement.Bromine, // 35
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            {-1, new Int32[]{ 0, 4 }},
                            { 0, new Int32[]{ 1, 3, 5, 7 }},
                            { 1, new Int32[]{ 2, 4, 6 }},
                            { 2, new Int32[]{ 3, 5 }},
                            { 3, new Int32[]{ 4 }},
                            { 4, new Int32[]{ 3 }},
                            { 6, new Int32[]{ 1 }},
                }));
            // Neutral tin lists 2, 3 and 4.
            _calculators.Add(ChemicalElement.Tin, new ImplicitValenceCalculator(ChemicalElement.Tin, // 50
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            {-3, new Int32[]{ 1, 3, 5, 7 }},
                            {-2, new Int32[]{ 2, 4, 6 }},
                            {-1, new Int32[]{ 3, 5 }},
                            { 0, new Int32[]{ 2, 3, 4 }},
                            { 1, new Int32[]{ 3 }},
                            { 2, new Int32[]{ 2 }},
                            { 3, new Int32[]{ 1 }},
                }));
            _calculators.Add(ChemicalElement.Lead, new ImplicitValenceCalculator(ChemicalElement.Lead, // 82
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            {-3, new Int32[]{ 1, 3, 5, 7 }},
                            {-2, new Int32[]{ 2, 4, 6 }},
                            {-1, new Int32[]{ 3, 5 }},
                            { 0, new Int32[]{ 2, 3, 4 }},
                            { 1, new Int32[]{ 3 }},
                            { 2, new Int32[]{ 2 }},
                            { 3, new Int32[]{ 1 }},
                            { 4, new Int32[]{ 4 }},
                }));
            _calculators.Add(ChemicalElement.Tellurium, new ImplicitValenceCalculator(ChemicalElement.Tellurium, // 52
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            {-1, new Int32[]{ 1, 3, 5, 7 }},
                            { 0, new Int32[]{ 2, 4, 6 }},
                            { 1, new Int32[]{ 3, 5 }},
                            { 2, new Int32[]{ 2, 4 }},
                            { 3, new Int32[]{ 3 }},
                            { 4, new Int32[]{ 2 }},
                            { 5, new Int32[]{ 1 }},
                }));
            _calculators.Add(ChemicalElement.Iodine, new ImplicitValenceCalculator(ChemicalElement.Iodine, // 53
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            {-1, new Int32[]{ 0 }},
                            { 0, new Int32[]{ 1, 3, 5, 7 }},
                            { 1, new Int32[]{ 2, 4, 6 }},
                            { 2, new Int32[]{ 3, 5 }},
                            { 3, new Int32[]{ 2, 4 }},
                            { 4, new Int32[]{ 3 }},
                            { 6, new Int32[]{ 1 }},
                }));
            // Thallium's table stops at +1, which has valence 0.
            _calculators.Add(ChemicalElement.Thallium, new ImplicitValenceCalculator(ChemicalElement.Thallium, // 81
                new Dictionary<Int32, IReadOnlyList<Int32>>()
                {
                            {-4, new Int32[]{ 1, 3, 5, 7 }},
                            {-3, new Int32[]{ 2, 4, 6 }},
                            {-2, new Int32[]{ 3, 5 }},
                            {-1, new Int32[]{ 2, 4 }},
                            { 0, new Int32[]{ 1, 3 }},
                            { 1, new Int32[]{ 0 }},
                }));

            // Must run last, after all source elements above are added, because it reads their
            // entries by key.
            RedirectElements();
        }


        #region IAtomValentStates implemented
        /// <summary>
        /// The base receives a fixed name and number; the two flags default to false.
        /// </summary>
        public ImplicitValenceModifier(IAromaticAtomSingleBonds aromaticAtomDef, Boolean countChargeAsUsedValence = false, Boolean defineOnlyExplictyDefinedAtom = false)
            :base("Atom.Valence.Define", 1)
        {
            this._countChargeAsUsedValence = countChargeAsUsedValence;
            this._aromaticAtomSingleB = aromaticAtomDef;
            this.DefineOnlyExplictyDefinedAtom = defineOnlyExplictyDefinedAtom;
        }

        /// <summary>
        /// Answers true only when every requested state is allowed for the atom's element and
        /// integer charge.
        /// </summary>
        public Boolean HasValentStates(IAtom atom, params Int32[] valentStates)
        {
            // An empty request is false rather than vacuously true.
            if (valentStates.Length == 0)
                return false;

            ImplicitValenceCalculator calculator;
            if (GetCalculator(atom, out calculator))
            {

                // A lookup gives set-like Contains checks; duplicates in either list do not change
                // the answer.
                ILookup<Int32, Int32> v = calculator.ValentStates((Int32)atom.Charge).ToLookup(x => x);
                // E.g. if the sulfur calculator yields 2, 4 and 6 at charge 0, asking for (2, 6)
                // is true and (2, 3) is false.
                return valentStates.All(x => v.Contains(x));

            }
            return false;
        }
        /// <summary>
        /// Lists the allowed states for the atom's element and integer charge, as returned by the
        /// calculator.
        /// </summary>
        public IEnumerable<Int32> AtomValentStates(IAtom atom)
        {
            ImplicitValenceCalculator calculator;


            if (!_calculators.TryGetValue(atom.Element, out calculator))
            {
                // Unknown elements get an empty list rather than null, so callers can enumerate
                // without a null check.
                return new List<Int32>();
            }

            return calculator.ValentStates((Int32)atom.Charge);

        }

        #endregion
    }
}
