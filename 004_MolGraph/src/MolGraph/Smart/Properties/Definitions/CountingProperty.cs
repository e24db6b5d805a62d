using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;

namespace RENDALOR.MolGraph.Smart
{
    namespace SmartPropertyDefinitions
    {
        namespace Properties
        {
            /// <summary>
            /// Primitive counting something on an atom (hydrogens, valence, rings, ring bonds).
            /// </summary>
            public abstract class CountingProperty : SmartProperty
            {
                /// <summary> Value of a key written without number that means "at least one" </summary>
                public const int AnyCount = -1;

                protected CountingProperty(string key, SmartPropertyCategory category, int defaultValue) : base(key, SmartPropertyFormat.Pair)
                {
                    Category = category;
                    DefaultValue = defaultValue;
                    Value = defaultValue;
                }

                /// <summary> The count on the atom, null when the atom cannot tell </summary>
                protected abstract int? Count(IAtom atom);

                /// <summary> The count a writer puts in the atom, null to write nothing </summary>
                protected virtual int? Written(IConnectedAtom atom)
                {
                    return Count(atom);
                }

                protected override bool CanMatchOverride(IAtom other)
                {
                    var count = Count(other);
                    if (count == null)
                        return false;
                    return Value == AnyCount ? count > 0 : count == Value;
                }

                public override object Clone()
                {
                    return MemberwiseClone();
                }

                public override ISmartProperty Determine(IConnectedAtom atom)
                {
                    var count = Written(atom);
                    if (count == null)
                        return new NoDefinedProperty();
                    var property = (CountingProperty)Clone();
                    property.IsNegated = false;
                    property.Value = count.Value;
                    return property;
                }
            }

            /// <summary> H&lt;n&gt;: total hydrogen count </summary>
            public class SP_TotalHCount : CountingProperty
            {
                public SP_TotalHCount() : base("H", SmartPropertyCategory.TotalHCount, 1) { }

                protected override int? Count(IAtom atom)
                {
                    return System.Math.Max(atom.HydrogensExplicit, atom.HydrogensImplicit);
                }

                /// <summary> Hydrogens are written in a bracket atom: one with explicit hydrogens, charge, stereo or class </summary>
                protected override int? Written(IConnectedAtom atom)
                {
                    var count = Count(atom).Value;
                    bool bracketAtom = atom.HydrogensExplicit > 0 || atom.Charge != Charges.None
                                       || atom.Parity.IsDefined() || atom.ChemicalClass != 0 || atom.Isotope > 0;
                    return count > 0 && bracketAtom ? count : (int?)null;
                }

                public override int ConsumedH => Value > 0 ? Value : 0;
            }

            /// <summary> h&lt;n&gt;: implicit hydrogen count </summary>
            public class SP_ImplicitHCount : CountingProperty
            {
                public SP_ImplicitHCount() : base("h", SmartPropertyCategory.ImplicitHCount, AnyCount) { }

                protected override int? Count(IAtom atom)
                {
                    return atom.HydrogensImplicit;
                }

                protected override int? Written(IConnectedAtom atom)
                {
                    return atom.HydrogensImplicit > 0 ? atom.HydrogensImplicit : (int?)null;
                }
            }

            /// <summary> v&lt;n&gt;: total bond order (valence) </summary>
            public class SP_Valence : CountingProperty
            {
                public SP_Valence() : base("v", SmartPropertyCategory.Valence, 1) { }

                protected override int? Count(IAtom atom)
                {
                    return (atom as IConnectedAtom)?.ValenceCalculated();
                }
            }

            /// <summary> R&lt;n&gt;: number of smallest rings the atom is in </summary>
            public class SP_RingMembership : CountingProperty
            {
                public SP_RingMembership() : base("R", SmartPropertyCategory.RingMembership, AnyCount) { }

                protected override int? Count(IAtom atom)
                {
                    var connected = atom as IConnectedAtom;
                    if (connected == null)
                        return null;
                    return connected.RingInfo?.CountOfRings ?? 0;
                }
            }

            /// <summary> r&lt;n&gt;: size of the smallest ring the atom is in </summary>
            public class SP_RingSize : CountingProperty
            {
                public SP_RingSize() : base("r", SmartPropertyCategory.RingSize, AnyCount) { }

                protected override int? Count(IAtom atom)
                {
                    var connected = atom as IConnectedAtom;
                    if (connected == null)
                        return null;
                    var info = connected.RingInfo;
                    return info != null && info.CountOfRings > 0 ? info.MinimumSize : 0;
                }
            }

            /// <summary> x&lt;n&gt;: number of ring bonds of the atom </summary>
            public class SP_RingConnectivity : CountingProperty
            {
                public SP_RingConnectivity() : base("x", SmartPropertyCategory.RingConnectivity, AnyCount) { }

                protected override int? Count(IAtom atom)
                {
                    return (atom as IConnectedAtom)?.CountCyclicBonds();
                }
            }

            /// <summary> X&lt;n&gt;: total connections (bonded atoms and hydrogens) </summary>
            public class SP_Connectivity : CountingProperty
            {
                public SP_Connectivity() : base("X", SmartPropertyCategory.Connectivity, 1) { }

                protected override int? Count(IAtom atom)
                {
                    var connected = atom as IConnectedAtom;
                    if (connected == null)
                        return null;
                    return connected.Links.Count + System.Math.Max(atom.HydrogensExplicit, atom.HydrogensImplicit);
                }
            }

            /// <summary> D&lt;n&gt;: bonded atoms (explicit connections) </summary>
            public class SP_Degree : CountingProperty
            {
                public SP_Degree() : base("D", SmartPropertyCategory.Degree, 1) { }

                protected override int? Count(IAtom atom)
                {
                    return (atom as IConnectedAtom)?.Links.Count;
                }
            }
        }
    }
}
