/*
 * Holds the unit families of the program and resolves unit strings to units. The constructor
 * builds the standard ratio families from name/factor pairs, pairs five mass families with their
 * molar counterparts, adds the ordinal families and publishes the list. Lookups read the published
 * lists without locking. Adding, removing or replacing custom families happens under a lock and
 * publishes a new list, so a reader keeps a consistent snapshot while writers work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;
using Toolbox.Docking.Api.Units;

namespace RENDALOR.UoM.StandardDefinition
{
    /// <summary>
    /// The families of the program: the ratio families and ordinal scales that the plug-in API declares
    /// (<see cref="TbScale"/>), with their units, and the custom families added from the database.
    /// </summary>
    public class DefaultFamilyGroup : IFamilyGroup
    {
        /// <summary>
        /// Seconds in a day, used for the time, dose and rate factors below. For example, "mg/kg/d"
        /// gets 1e-6 / 86400 ≈ 1.157e-11, and a month is 30.4375 days, one twelfth of 365.25.
        /// </summary>
        private const double Day = 86400;

        private readonly object _lock = new object();
        /// <summary>
        /// These are the families built in the constructor and are never changed afterwards;
        /// RemoveCustomFamily keeps every family found here.
        /// </summary>
        private readonly List<IUnitFamily> _standard = new List<IUnitFamily>();
        /// <summary>
        /// Published snapshots are replaced as a whole and never edited after Publish. They are
        /// volatile so that a reader on another thread sees the latest reference.
        /// </summary>
        private volatile List<IUnitFamily> _families;
        private volatile List<RatioFamily> _ratioFamilies;

        public DefaultFamilyGroup()
        {
            Ratio(TbScale.EmptyRatioScale);
            // Each pair is a unit's names (the first is the unit, the rest are aliases) followed
            // by its factor to the family's base unit. Where the first name is already the base
            // unit, AddUnit only adds the aliases and ignores the factor.
            Ratio(TbScale.Area, "m²|m2", 1, "cm²|cm2", 1e-4, "mm²|mm2", 1e-6, "km²|km2", 1e6, "ha", 1e4);
            Ratio(TbScale.Distance, "km", 1e3, "cm", 1e-2, "mm", 1e-3, "µm|um", 1e-6, "nm", 1e-9);
            var mass = Ratio(TbScale.Mass, "kg", 1e3, "mg", 1e-3, "µg|ug|mcg", 1e-6, "ng", 1e-9, "pg", 1e-12, "t", 1e6);
            var moles = Ratio(TbScale.AmountOfSubstance, "mol|mole", 1, "mmol", 1e-3, "µmol|umol", 1e-6, "nmol", 1e-9, "pmol", 1e-12);
            Ratio(TbScale.Speed, "km/h", 1 / 3.6, "cm/s", 1e-2, "mm/s", 1e-3);
            var temperature = Ratio(TbScale.Temperature, "°C|C|degC", 1);
            // Units with an offset are added directly, since Ratio passes factors only; the
            // numbers match °C = K − 273.15 and °C = °F × 5/9 − 32 × 5/9.
            temperature.AddUnit("K|Kelvin", 1, -273.15);
            temperature.AddUnit("°F|F|degF", 5.0 / 9, -32 * 5.0 / 9);
            Ratio(TbScale.Pressure, "kPa", 1e3, "MPa", 1e6, "hPa", 1e2, "bar", 1e5, "mbar", 1e2, "atm", 101325, "mmHg", 133.322387415,
                "Torr", 101325.0 / 760, "psi", 6894.757293168);
            Ratio(TbScale.PressurePerMole, "Pa-m3/mole|Pa-m³/mol|Pa m3/mol", 1, "atm-m3/mole|atm-m³/mol|atm m3/mol", 101325);
            Time = Ratio(TbScale.Time, "s|sec|second|seconds", 1, "min|minute|minutes", 60, "h|hr|hour|hours", 3600,
                "d|day|days", Day, "wk|week|weeks", 7 * Day, "mo|month|months", 30.4375 * Day, "y|yr|year|years", 365.25 * Day);
            Ratio(TbScale.Volume, "m³|m3", 1, "L|l|dm³|dm3", 1e-3, "mL|ml|cm³|cm3", 1e-6, "µL|uL|ul", 1e-9);
            Ratio(TbScale.VolumeConcentration, "m³/m³|m3/m3|L/L|l/l", 1, "vol %|% v/v|%v/v", 1e-2, "mL/m³|ml/m3|ppmv", 1e-6, "ppbv", 1e-9);
            Ratio(TbScale.MassFraction, "weight %|wt %|% w/w|%w/w", 1e-2, "mg/kg|ppm", 1e-6, "mg/g", 1e-3, "g/kg", 1e-3, "µg/kg|ug/kg|ppb", 1e-9,
                "µg/g|ug/g", 1e-6);
            // This family shares several names with MassFraction, and the mole family below shares
            // names with Molality; a bare Unit(expression) lookup gives the family registered
            // first.
            var bodyMass = Ratio(TbScale.ConcentrationInBody_mass, "mg/kg", 1e-6, "mg/g", 1e-3, "g/kg", 1e-3, "µg/kg|ug/kg", 1e-9, "µg/g|ug/g", 1e-6);
            var doseMass = Ratio(TbScale.AdministeredDose_mass, "mg/kg/d|mg/kg/day|mg/kg bw/day|mg/kg bw/d", 1e-6 / Day, "g/kg/d|g/kg/day", 1e-3 / Day,
                "µg/kg/d|ug/kg/d|µg/kg/day|ug/kg/day", 1e-9 / Day, "mg/kg/h", 1e-6 / 3600);
            var massConcentration = Ratio(TbScale.MassConcentration, "g/m³|g/m3", 1, "mg/L|mg/l|mg/dm³|mg/dm3", 1, "g/L|g/l", 1e3, "µg/L|ug/L|µg/l|ug/l", 1e-3,
                "ng/L|ng/l", 1e-6, "mg/m³|mg/m3", 1e-3, "µg/m³|ug/m3|µg/m3", 1e-6, "kg/m³|kg/m3", 1e3, "mg/mL|mg/ml", 1e3, "g/mL|g/ml", 1e6,
                "µg/mL|ug/mL|µg/ml|ug/ml", 1, "ng/mL|ng/ml", 1e-3);
            Ratio(TbScale.Molality, "mol/kg", 1e-3, "mmol/kg", 1e-6, "µmol/kg|umol/kg", 1e-9, "mmol/g", 1e-3);
            var molarConcentration = Ratio(TbScale.MolarConcentration, "mol/m³|mol/m3", 1, "mmol/L|mmol/l|mM", 1, "mol/l|mol/L|M", 1e3, "µmol/L|µmol/l|umol/L|umol/l|µM|uM", 1e-3,
                "nmol/L|nmol/l|nM", 1e-6, "pmol/L|pmol/l|pM", 1e-9);
            var bodyMoles = Ratio(TbScale.ConcentrationInBody_mole, "mol/kg", 1e-3, "mmol/kg", 1e-6, "µmol/kg|umol/kg", 1e-9, "mmol/g", 1e-3);
            Ratio(TbScale.Bioaccumulation, "m³/g|m3/g", 1, "L/kg|l/kg", 1e-6, "mL/g|ml/g", 1e-6, "L/g|l/g", 1e-3);
            var rateMass = Ratio(TbScale.DoseRate_mass, "mg/d|mg/day", 1e-3 / Day, "g/d|g/day", 1 / Day, "µg/d|ug/d|µg/day|ug/day", 1e-6 / Day,
                "mg/h", 1e-3 / 3600, "mg/min", 1e-3 / 60);
            var rateMoles = Ratio(TbScale.DoseRate_amountOfSubstance, "mol/d|mol/day", 1 / Day, "mmol/d|mmol/day", 1e-3 / Day,
                "µmol/d|umol/d|µmol/day|umol/day", 1e-6 / Day, "mmol/h", 1e-3 / 3600);
            var doseMoles = Ratio(TbScale.AdministeredDose_AmountOfSubstance, "mol/kg/d|mol/kg/day", 1e-3 / Day, "mmol/kg/d|mmol/kg/day", 1e-6 / Day,
                "µmol/kg/d|umol/kg/d|µmol/kg/day|umol/kg/day", 1e-9 / Day);
            Ratio(TbScale.MoleFraction, "mole %|mol %|mol%", 1e-2, "mol/kmol", 1e-3);
            Ratio(TbScale.BiodegradabilityPercent);
            Ratio(TbScale.SpecificVolume, "m³/g|m3/g", 1, "L/kg|l/kg", 1e-6, "mL/g|ml/g|cm³/g|cm3/g", 1e-6, "L/g|l/g", 1e-3);

            // The mass side comes first, because the second argument is marked molar, and that
            // decides whether a molecular weight multiplies or divides.
            RatioFamily.PairByMolecularWeight(mass, moles);
            RatioFamily.PairByMolecularWeight(massConcentration, molarConcentration);
            RatioFamily.PairByMolecularWeight(bodyMass, bodyMoles);
            RatioFamily.PairByMolecularWeight(doseMass, doseMoles);
            RatioFamily.PairByMolecularWeight(rateMass, rateMoles);

            // The ordinal scales become QualitativeFamily instances built from copies of their
            // labels; their InvCode is the identity, not the name.
            foreach (var ordinal in new[]
                     {
                         TbScale.SevereSkinIrritation_DanishEpa, TbScale.SkinSensitisationIII_LJMU, TbScale.SkinSensitisationII_Ecetoc,
                         TbScale.RespiratorySensitizationI_Ecetoc, TbScale.EstrogenReceptorBinding_DanishEpa, TbScale.DartToxicityOrdinal,
                         TbScale.GeneMutationI, TbScale.ChromosomeAberrationI, TbScale.CarcinogenicityI_ISSCAN, TbScale.BiodegradabilityCategories
                     })
                _standard.Add(new QualitativeFamily(new OrdinalScaleDeclaration
                {
                    Name = ordinal.Name, FamilyGroup = ordinal.FamilyGroup, Identity = ordinal.Identity, Labels = ordinal.Labels.ToList()
                }));

            // Publishes a copy so that adding custom families never changes _standard.
            Publish(new List<IUnitFamily>(_standard));
        }

        private RatioFamily Ratio(TbRatioScale scale, params object[] units)
        {
            var family = new RatioFamily(scale.Name, scale.FamilyGroup, scale.Identity, scale.BaseUnit);
            for (int i = 0; i < units.Length; i += 2)
                family.AddUnit((string)units[i], Convert.ToDouble(units[i + 1]));
            _standard.Add(family);
            return family;
        }

        private void Publish(List<IUnitFamily> families)
        {
            _ratioFamilies = families.OfType<RatioFamily>().ToList();
            _families = families;
        }

        public IUnitFamily Time { get; }

        public IUnitInfo Unit(string expression)
        {
            if (expression == null)
                return null;
            // An "InvCode^label" expression, as QualitativeUnit.FullString writes it, is split at
            // the first '^'. A trailing '^' with nothing after it reaches that family's base unit
            // through the empty-name case.
            int sep = expression.IndexOf('^');
            if (sep >= 0)
                return UnitInvCode(expression.Substring(0, sep), expression.Substring(sep + 1));
            var families = _ratioFamilies;
            // Each pass searches all ratio families before the next, looser pass runs. So "mm", an
            // exact name in Distance and only the normal form of "mM" in MolarConcentration,
            // resolves to Distance. Within a pass the earlier family wins: "mg/kg" goes to
            // MassFraction and "m³/g" to Bioaccumulation. Qualitative families are never found
            // here.
            return families.Select(f => f.FindExact(expression)).FirstOrDefault(u => u != null) ??
                   families.Select(f => f.FindNormal(expression)).FirstOrDefault(u => u != null) ??
                   families.Select(f => f.FindLog(expression)).FirstOrDefault(u => u != null);
        }

        public IUnitInfo Unit(string familyNameOrInvCode, string unit)
        {
            if (string.IsNullOrEmpty(familyNameOrInvCode))
                return Unit(unit);
            // NoUnit's code maps straight to the unknown-data-type unit, without a family search.
            if (familyNameOrInvCode == NoUnit.NoUnitInvCode)
                return NoUnit.UnknownDataType;
            // The argument is tried as an InvCode, then as a name in any case. Standard ratio
            // families use their name as InvCode; qualitative and custom ratio families use their
            // identity in hex.
            var family = FamilyByInvCode(familyNameOrInvCode) ??
                         _families.FirstOrDefault(f => string.Equals(f.Name, familyNameOrInvCode, StringComparison.OrdinalIgnoreCase));
            return family != null && family.Unit(unit, out IUnitInfo info) ? info : null;
        }

        public IUnitInfo UnitInvCode(string invCode, string unit)
        {
            return Unit(invCode, unit);
        }

        public IUnitFamily FamilyByInvCode(string invCode)
        {
            return _families.FirstOrDefault(f => f.InvCode == invCode) ??
                   _families.FirstOrDefault(f => string.Equals(f.InvCode, invCode, StringComparison.OrdinalIgnoreCase));
        }

        public IUnitFamily FamilyByGuid(Guid identity)
        {
            return _families.FirstOrDefault(f => f.Identity == identity);
        }

        public bool ContainsFamily(Guid identity)
        {
            return FamilyByGuid(identity) != null;
        }

        public bool ContainsFamily(string name)
        {
            return _families.Any(f => f.Name == name);
        }

        public IReadOnlyCollection<IUnitFamily> AllFamilies()
        {
            // Returns a read-only view of the current snapshot; later writes publish a new list,
            // so this view does not change.
            return _families.AsReadOnly();
        }

        /// <summary>
        /// Adds the families whose identity is not known yet.
        /// </summary>
        public void AddCustomFamilies(IEnumerable<ICustomFamily> families)
        {
            lock (_lock)
            {
                // Copy on write: the published list is never modified in place.
                var all = new List<IUnitFamily>(_families);
                foreach (var family in families)
                    if (family != null && all.All(f => f.Identity != family.Identity))
                        all.Add(family);
                Publish(all);
            }
        }

        /// <summary>
        /// Removes a custom family; the standard families stay.
        /// </summary>
        public void RemoveCustomFamily(ICustomFamily family)
        {
            // Drops every family with this identity except those in _standard, compared by their
            // Equals.
            lock (_lock)
                Publish(_families.Where(f => f.Identity != family.Identity || _standard.Contains(f)).ToList());
        }

        public bool UpdateFamily(ICustomFamily family)
        {
            lock (_lock)
            {
                // Only an existing ICustomFamily with the same identity is replaced, in the same
                // position, and nothing is added when none matches. The standard ordinal families
                // are QualitativeFamily, which implements ICustomFamily, so they match too.
                int index = _families.FindIndex(f => f.Identity == family.Identity && f is ICustomFamily);
                if (index < 0)
                    return false;
                var all = new List<IUnitFamily>(_families);
                all[index] = family;
                Publish(all);
                return true;
            }
        }
    }
}
