/*
 * Models a ratio-scale family: units registered under names and aliases, each with a factor and
 * offset to the base unit. Lookups try an exact name, then a whitespace-free lower-case form, then
 * a "log(...)" or "-log(...)" wrapper that creates and caches a log unit on first use. All of this
 * runs under a lock on the unit list, since that list and its indexes grow during lookups. Values
 * move to the base unit within the family, and to the paired molar or mass family only with a
 * positive molecular weight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;
using RENDALOR.UoM.Interfaces.SmoothConvert;

namespace RENDALOR.UoM.StandardDefinition
{
    /// <summary>
    /// A family of a ratio scale: units with factors (and offsets) to the base unit.
    /// A mass-based family and its amount-of-substance counterpart convert through a molecular weight.
    /// </summary>
    public class RatioFamily : IUnitFamily, IConvertToGramScaleOverrideMolW
    {
        /// <summary>
        /// Captures an optional leading minus and the inner unit: "-log(mol/L)" gives "-" and
        /// "mol/L", and "log" matches in any case.
        /// </summary>
        private static readonly Regex LogUnit = new Regex(@"^(-?)\s*log\s*\((.+)\)$", RegexOptions.IgnoreCase);

        private readonly List<RatioUnit> _units = new List<RatioUnit>();
        /// <summary>
        /// Holds every name and alias exactly as written; the first unit to claim a name keeps it.
        /// </summary>
        private readonly Dictionary<string, RatioUnit> _byName = new Dictionary<string, RatioUnit>();
        /// <summary>
        /// Holds names with whitespace removed and lower-cased, so "mg / L" and "mg/l" share one
        /// key.
        /// </summary>
        private readonly Dictionary<string, RatioUnit> _byNormalName = new Dictionary<string, RatioUnit>();
        private readonly string _familyGroup;

        public RatioFamily(string name, string familyGroup, Guid identity, string baseUnit, string invCode = null)
        {
            Name = name;
            _familyGroup = familyGroup;
            Identity = identity;
            // Without an explicit InvCode, the name serves as one.
            InvCode = invCode ?? name;
            // The base unit is registered with factor 1, so a later unit list starting with this
            // name only adds aliases.
            BaseUnit = AddUnit(baseUnit, 1);
        }

        public string Name { get; }

        public string InvCode { get; }

        public Guid Identity { get; }

        public IUnitInfo BaseUnit { get; }

        public string BaseUnitString => BaseUnit.Unit;

        public virtual DataValueType UnitType => DataValueType.ContinousData;

        /// <summary>
        /// The family this one converts to through a molecular weight (mass ↔ amount of substance).
        /// </summary>
        public RatioFamily MolarCounterpart { get; private set; }

        /// <summary>
        /// Whether the values count moles (so the counterpart counts grams).
        /// </summary>
        public bool IsMolar { get; private set; }

        public IEnumerable<RatioUnit> Units => _units;

        /// <summary>
        /// Adds a unit; "mg|milligram" gives the unit "mg" with the other names as aliases.
        /// </summary>
        public RatioUnit AddUnit(string names, double factor, double offset = 0)
        {
            var all = names.Split('|');
            lock (_units)
            {
                // a name already known (the base unit) takes the others as aliases
                if (!_byName.TryGetValue(all[0], out var unit))
                {
                    unit = new RatioUnit(this, all[0], factor, offset);
                    _units.Add(unit);
                }
                foreach (var name in all)
                    Index(name, unit);
                return unit;
            }
        }

        private void Index(string name, RatioUnit unit)
        {
            // The first registration wins in both indexes, so an alias matching another unit's
            // name or normal form is ignored.
            if (!_byName.ContainsKey(name))
                _byName.Add(name, unit);
            var normal = Normalize(name);
            if (!_byNormalName.ContainsKey(normal))
                _byNormalName.Add(normal, unit);
        }

        internal static string Normalize(string name)
        {
            return new string(name.Where(c => !char.IsWhiteSpace(c)).ToArray()).ToLowerInvariant();
        }

        /// <summary>
        /// Pairs a mass-based family with its amount-of-substance counterpart.
        /// </summary>
        public static void PairByMolecularWeight(RatioFamily mass, RatioFamily moles)
        {
            // Links the two families both ways; only the molar side gets IsMolar, so argument
            // order matters.
            mass.MolarCounterpart = moles;
            moles.MolarCounterpart = mass;
            moles.IsMolar = true;
        }

        public bool CanConvertTo(IUnitFamily family, string structure = null)
        {
            // structure is not used; the counterpart counts as convertible whether or not a
            // molecular weight is later available.
            return Equals(family) || (MolarCounterpart != null && MolarCounterpart.Equals(family));
        }

        public virtual ScaleDeclaration GetDeclaration()
        {
            return new RatioScaleDeclaration { FamilyGroup = _familyGroup, Identity = Identity, Name = Name, BaseUnit = BaseUnitString };
        }

        public bool Unit(string name, out IUnitInfo unit)
        {
            unit = FindUnit(name);
            return unit != null;
        }

        /// <summary>
        /// Finds a unit by its exact name, then by its name without spaces in any case, then as a logarithm of a unit.
        /// </summary>
        internal RatioUnit FindUnit(string name)
        {
            return FindExact(name) ?? FindNormal(name) ?? FindLog(name);
        }

        internal RatioUnit FindExact(string name)
        {
            if (name == null)
                return null;
            lock (_units)
                return _byName.TryGetValue(name.Trim(), out var unit) ? unit : null;
        }

        internal RatioUnit FindNormal(string name)
        {
            if (name == null)
                return null;
            lock (_units)
                return _byNormalName.TryGetValue(Normalize(name), out var unit) ? unit : null;
        }

        internal RatioUnit FindLog(string name)
        {
            var log = name == null ? null : LogUnit.Match(name.Trim());
            if (log == null || !log.Success)
                return null;
            // The inner unit is looked up by exact or normal name only and must itself be plain,
            // so a log of a log is rejected.
            var inner = FindExact(log.Groups[2].Value) ?? FindNormal(log.Groups[2].Value);
            if (inner == null || inner.Operations != UnitFormatOptions.None)
                return null;
            bool negative = log.Groups[1].Length > 0;
            // The key uses the inner unit's own name, so in the molar concentration family "-LOG(
            // mM )" and "-log(mmol/l)" both end in the cached unit "-log(mmol/L)".
            var expression = (negative ? "-" : "") + "log(" + inner.Unit + ")";
            lock (_units)
            {
                // Checked again under the lock so two threads cannot add the same log unit twice;
                // the new unit joins Units.
                if (!_byName.TryGetValue(expression, out var unit))
                {
                    unit = new RatioUnit(this, expression, inner, UnitFormatOptions.Log | (negative ? UnitFormatOptions.Negative : UnitFormatOptions.None));
                    _units.Add(unit);
                    Index(expression, unit);
                }
                return unit;
            }
        }

        public bool ToBaseUnit(ConvertData data, out ConvertData converted, string structure)
        {
            converted = null;
            // Only a RatioUnit of this very family is accepted.
            if (!(data?.Unit is RatioUnit from) || !Equals(from.Family))
                return false;
            var result = new ConvertData(from.ConvertTo(data.MeanValue, BaseUnit), from.ConvertTo(data.MinValue, BaseUnit),
                from.ConvertTo(data.MaxValue, BaseUnit), BaseUnit);
            // A present value that fails to convert fails the whole call rather than being
            // dropped, and absent values must stay absent.
            if (data.MeanValue.HasValue != result.MeanValue.HasValue || data.MinValue.HasValue != result.MinValue.HasValue ||
                data.MaxValue.HasValue != result.MaxValue.HasValue)
                return false;
            converted = result;
            return true;
        }

        public bool ConvertToWithOverrideMolWeight(IUnitInfo from, double? value, IUnitInfo to, out double? result, double molWeight)
        {
            result = null;
            if (!value.HasValue || !(from is RatioUnit fromUnit) || !(to is RatioUnit toUnit) || !(from.Family is RatioFamily fromFamily))
                return false;
            // Within one family the molecular weight is ignored.
            if (fromFamily.Equals(to.Family))
            {
                result = fromUnit.ConvertTo(value, to);
                return result.HasValue;
            }
            // Otherwise the target must be the paired family and molWeight a positive number; the
            // negated comparison also rejects NaN.
            if (fromFamily.MolarCounterpart == null || !fromFamily.MolarCounterpart.Equals(to.Family) || !(molWeight > 0))
                return false;
            double inBase = fromUnit.ToBase(value.Value);
            // The conversion goes through the base units. From the molar side the amount is
            // multiplied by molWeight, from the mass side divided: 2 with molWeight 18 becomes 36
            // in the mass family's base, and 36 becomes 2 the other way.
            result = toUnit.FromBase(fromFamily.IsMolar ? inBase * molWeight : inBase / molWeight);
            return result.HasValue;
        }

        public override bool Equals(object obj)
        {
            // The runtime type must match too, so a CustomRatioFamily never equals a plain
            // RatioFamily with the same InvCode.
            return obj is IUnitFamily f && f.GetType() == GetType() && f.InvCode == InvCode;
        }

        public override int GetHashCode()
        {
            return InvCode.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
