/*
 * Models a qualitative scale whose units are its labels, plus an unlabelled base unit that stands
 * for the scale itself. Identity drives everything: the InvCode is the identity in hex, equality
 * and hashing use it, and a unit's FullString is that code, a '^' and the label. Values are never
 * converted. Conversion only checks that a unit stays in its family, or maps a label to the same
 * text in another family.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;
using RENDALOR.UoM.Interfaces.SmoothConvert;

namespace RENDALOR.UoM.StandardDefinition
{
    /// <summary>
    /// A family of labels (ordinal: ordered, nominal: unordered); each label is a unit, in the order of the labels.
    /// Its base unit is the unit with no label, the unit of the scale itself.
    /// </summary>
    public class QualitativeFamily : IQualitativeFamily, ICustomFamily
    {
        private readonly List<QualitativeUnit> _units;

        public QualitativeFamily(QualitativeScaleDeclaration declaration)
        {
            // Only ordinal and nominal declarations are accepted, and the declaration type alone
            // decides IsOrdinal.
            if (!(declaration is OrdinalScaleDeclaration) && !(declaration is NominalScaleDeclaration))
                throw new ArgumentException("Unknown qualitative scale: " + declaration);
            Name = declaration.Name;
            FamilyGroup = declaration.FamilyGroup;
            Identity = declaration.Identity;
            IsOrdinal = declaration is OrdinalScaleDeclaration;
            // Null labels give an empty family, and copying the labels keeps later edits to the
            // declaration out of this family.
            Labels = (declaration.Labels ?? new List<string>()).ToList().AsReadOnly();
            _units = Labels.Select(l => new QualitativeUnit(this, l)).ToList();
            // The base unit has the empty label and is not in Units, so it is never one of the
            // labels.
            BaseUnit = new QualitativeUnit(this, string.Empty);
            DefiningContent = JsonConvert.SerializeObject(new { Kind = IsOrdinal ? "Ordinal" : "Nominal", Name, FamilyGroup, Identity, Labels });
        }

        public string Name { get; }

        public string FamilyGroup { get; }

        public bool IsOrdinal { get; }

        public string InvCode => Identity.ToString("N");

        public Guid Identity { get; }

        public IUnitInfo BaseUnit { get; }

        public string BaseUnitString => BaseUnit.Unit;

        public DataValueType UnitType => DataValueType.QualitativeData;

        public IEnumerable<IUnitInfo> Units => _units;

        public IList<string> Labels { get; }

        public string DefiningContent { get; }

        public bool ContainsUnit(string unit)
        {
            // The match is exact and case-sensitive, unlike Unit, which also accepts a
            // case-insensitive match on the trimmed name.
            return Labels.Contains(unit);
        }

        public bool CanConvertTo(IUnitFamily family, string structure = null)
        {
            // At family level only an equal family, compared by InvCode, counts as convertible.
            return Equals(family);
        }

        public ScaleDeclaration GetDeclaration()
        {
            QualitativeScaleDeclaration declaration = IsOrdinal ? new OrdinalScaleDeclaration() : (QualitativeScaleDeclaration)new NominalScaleDeclaration();
            declaration.FamilyGroup = FamilyGroup;
            declaration.Identity = Identity;
            declaration.Name = Name;
            declaration.Labels = Labels.ToList();
            return declaration;
        }

        public bool Unit(string name, out IUnitInfo unit)
        {
            // Null or empty gives the base unit. Otherwise an exact label wins over a
            // case-insensitive match of the trimmed name, and with duplicate labels the first is
            // taken.
            if (string.IsNullOrEmpty(name))
                unit = BaseUnit;
            else
                unit = _units.FirstOrDefault(u => u.Unit == name) ??
                       _units.FirstOrDefault(u => string.Equals(u.Unit, name.Trim(), StringComparison.OrdinalIgnoreCase));
            return unit != null;
        }

        public bool ToBaseUnit(ConvertData data, out ConvertData converted, string structure)
        {
            converted = null;
            if (data?.Unit == null || !Equals(data.Unit.Family))
                return false;
            // The values and the label unit are kept unchanged, since a label needs no conversion;
            // the base form is just a copy.
            converted = new ConvertData(data.MeanValue, data.MinValue, data.MaxValue, data.Unit);
            return true;
        }

        public override bool Equals(object obj)
        {
            // Two families with the same identity are equal, even if one is ordinal and the other
            // nominal.
            return obj is QualitativeFamily f && f.InvCode == InvCode;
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

    /// <summary>
    /// A label of a qualitative family.
    /// </summary>
    public class QualitativeUnit : IUnitInfo
    {
        private readonly QualitativeFamily _family;

        public QualitativeUnit(QualitativeFamily family, string label)
        {
            _family = family;
            Unit = label;
        }

        public string Unit { get; }

        public IUnitFamily Family => _family;

        public string FamilyName => _family.Name;

        public DataValueType ValueType => _family.UnitType;

        public UnitFormatOptions Operations => UnitFormatOptions.None;

        public string Abreviation => Unit;

        public string FullString => _family.InvCode + "^" + Unit;

        public double? ConvertTo(double? value, IUnitInfo to, string structure = null)
        {
            // Only the identical label in an equal family gives the value back; any other target
            // gives null.
            return Equals(to) ? value : null;
        }

        /// <summary>
        /// A label converts to its own family, or to the same label of another family.
        /// </summary>
        public bool ConvertTo(double? value, IQualitativeFamily to, out IUnitInfo unit, string structure = null)
        {
            unit = null;
            if (to == null)
                return false;
            // In its own family a unit maps to itself. Elsewhere it maps to the label with the
            // same text; for a QualitativeFamily target, "High" also finds "high". The base unit
            // is not carried across, because an empty name would pick the other family's base
            // unit.
            if (to.Equals(_family))
                unit = this;
            else if (!string.IsNullOrEmpty(Unit))
                to.Unit(Unit, out unit);
            return unit != null;
        }

        public bool CanConvertTo(IUnitInfo to)
        {
            return to != null && _family.CanConvertTo(to.Family);
        }

        public override bool Equals(object obj)
        {
            // Units are equal when the family and the label text match, the same parts that
            // FullString and GetHashCode use.
            return obj is IUnitInfo u && Equals(u.Family, Family) && u.Unit == Unit;
        }

        public override int GetHashCode()
        {
            return (_family.InvCode + "^" + Unit).GetHashCode();
        }

        public override string ToString()
        {
            return Unit;
        }
    }
}
