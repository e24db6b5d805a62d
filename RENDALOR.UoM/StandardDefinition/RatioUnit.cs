/*
 * Converts values between the units of a ratio family by passing through the family's base unit. A
 * linear unit maps a value as value * Factor + Offset. A unit built on an inner unit undoes its
 * negation and base-10 logarithm and then hands the value to the inner unit, and FromBase runs the
 * same steps in reverse. ConvertTo chains the source's ToBase with the target's FromBase when both
 * share a family. When the target is the family's molar counterpart, it derives a molecular mass
 * from the structure string and lets the family convert.
 */
using System;
using RENDALOR.MolGraph.Exceptions;
using RENDALOR.MolGraph.Facades;
using RENDALOR.UoM.Interfaces;

namespace RENDALOR.UoM.StandardDefinition
{
    /// <summary>
    /// A unit of a ratio family: value in base unit = value * Factor + Offset;
    /// a logarithmic unit ("log(mol/L)", "-log(mol/L)") applies its operations on top of an inner unit.
    /// </summary>
    public class RatioUnit : IUnitInfo
    {
        private readonly RatioFamily _family;
        private readonly RatioUnit _inner;

        public RatioUnit(RatioFamily family, string unit, double factor, double offset = 0)
        {
            _family = family;
            Unit = unit;
            Factor = factor;
            Offset = offset;
        }

        /// <summary>
        /// Factor is fixed at 1 and Offset at 0 here; once _inner is set, only Operations and the
        /// inner unit take part in conversion.
        /// </summary>
        public RatioUnit(RatioFamily family, string unit, RatioUnit inner, UnitFormatOptions operations)
            : this(family, unit, 1)
        {
            _inner = inner;
            Operations = operations;
        }

        public string Unit { get; }

        public double Factor { get; }

        public double Offset { get; }

        public IUnitFamily Family => _family;

        public string FamilyName => _family.Name;

        public DataValueType ValueType => _family.UnitType;

        public UnitFormatOptions Operations { get; }

        public string Abreviation => Unit;

        public string FullString => _family.InvCode + "^" + Unit;

        public double ToBase(double value)
        {
            if (_inner == null)
                return value * Factor + Offset;
            // Negation comes before the power: for "-log(mol/L)" and 3, the value becomes -3, then
            // 10^-3 = 0.001 mol/L, and the inner unit converts that. In the other order the result
            // would be -1000.
            if (Operations.HasFlag(UnitFormatOptions.Negative))
                value = -value;
            if (Operations.HasFlag(UnitFormatOptions.Log))
                value = System.Math.Pow(10, value);
            return _inner.ToBase(value);
        }

        public double? FromBase(double value)
        {
            if (_inner == null)
                return (value - Offset) / Factor;
            double? inner = _inner.FromBase(value);
            if (Operations.HasFlag(UnitFormatOptions.Log))
                inner = inner > 0 ? System.Math.Log10(inner.Value) : (double?)null;
            if (Operations.HasFlag(UnitFormatOptions.Negative))
                inner = -inner;
            return inner;
        }

        public double? ConvertTo(double? value, IUnitInfo to, string structure = null)
        {
            // A null value or a target that is not a RatioUnit yields null, not an exception.
            if (!value.HasValue || !(to is RatioUnit toUnit))
                return null;
            if (Equals(to.Family, Family))
                return toUnit.FromBase(ToBase(value.Value));
            // Mass <-> amount of substance needs the molecular weight of the structure, from its SMILES.
            if (string.IsNullOrEmpty(structure) || _family.MolarCounterpart == null || !_family.MolarCounterpart.Equals(to.Family))
                return null;
            double molWeight;
            try
            {
                molWeight = MoleculeAnalyser.GetMolecularMass(structure);
            }
            catch (MoleculeInitException)
            {
                // A structure that cannot be read gives null instead of passing the exception to
                // the caller.
                return null;
            }
            return _family.ConvertToWithOverrideMolWeight(this, value, to, out double? result, molWeight) ? result : null;
        }

        public bool ConvertTo(double? value, IQualitativeFamily to, out IUnitInfo unit, string structure = null)
        {
            unit = null;
            return false;
        }

        public bool CanConvertTo(IUnitInfo to)
        {
            return to != null && Family.CanConvertTo(to.Family);
        }

        public override bool Equals(object obj)
        {
            // Any IUnitInfo with an equal family and the same unit text counts as equal, whatever
            // its class.
            return obj is IUnitInfo u && Equals(u.Family, Family) && u.Unit == Unit;
        }

        public override int GetHashCode()
        {
            return (Family.InvCode + "^" + Unit).GetHashCode();
        }

        public override string ToString()
        {
            return Unit;
        }
    }
}
