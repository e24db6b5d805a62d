/*
 * Stands for data whose unit is not known, through one shared instance with an empty unit string
 * and a private family of its own. The unit converts only to another NoUnit, returning the value
 * unchanged, and never to a qualitative family. Its family converts only to itself and has no
 * declaration or conversion to a base unit. Equality goes by type, so any two NoUnit objects
 * compare equal, as do any two NoUnitFamily objects, and each type has a single hash.
 */
using System;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;
using RENDALOR.UoM.Interfaces.SmoothConvert;

namespace RENDALOR.UoM.Interfaces
{
    /// <summary>
    /// The unit of data whose unit is not known; it converts to nothing.
    /// </summary>
    [Serializable]
    public sealed class NoUnit : IUnitInfo
    {
        public const string NoUnitInvCode = "NoUnit";

        public static readonly NoUnit UnknownDataType = new NoUnit();

        /// <summary>
        /// Private, so UnknownDataType is the one instance that other code can get.
        /// </summary>
        private NoUnit() { }

        public string Unit => string.Empty;

        public IUnitFamily Family => NoUnitFamily.Instance;

        public string FamilyName => Family.Name;

        public DataValueType ValueType => DataValueType.Unknown;

        public UnitFormatOptions Operations => UnitFormatOptions.None;

        public string Abreviation => string.Empty;

        /// <summary>
        /// Gives "NoUnit^" with an empty unit part, so the code keeps the InvCode^Unit shape.
        /// </summary>
        public string FullString => NoUnitInvCode + "^";

        public double? ConvertTo(double? value, IUnitInfo to, string structure = null)
        {
            // A null value also comes back as null, the same result as a failed conversion.
            return to is NoUnit ? value : null;
        }

        public bool ConvertTo(double? value, IQualitativeFamily to, out IUnitInfo unit, string structure = null)
        {
            unit = null;
            return false;
        }

        public bool CanConvertTo(IUnitInfo to)
        {
            return to is NoUnit;
        }

        public override string ToString()
        {
            return "<no unit>";
        }

        [Serializable]
        private sealed class NoUnitFamily : IUnitFamily
        {
            public static readonly NoUnitFamily Instance = new NoUnitFamily();

            public string Name => "No unit";

            public string InvCode => NoUnitInvCode;

            public Guid Identity => Guid.Empty;

            public IUnitInfo BaseUnit => UnknownDataType;

            public string BaseUnitString => string.Empty;

            public DataValueType UnitType => DataValueType.Unknown;

            public bool CanConvertTo(IUnitFamily family, string structure = null)
            {
                return family is NoUnitFamily;
            }

            public ScaleDeclaration GetDeclaration()
            {
                return null;
            }

            public bool Unit(string name, out IUnitInfo unit)
            {
                // Only a null or empty name finds the unit; any other name finds nothing.
                unit = string.IsNullOrEmpty(name) ? UnknownDataType : null;
                return unit != null;
            }

            public bool ToBaseUnit(ConvertData data, out ConvertData converted, string structure)
            {
                converted = null;
                return false;
            }

            public override bool Equals(object obj) => obj is NoUnitFamily;

            public override int GetHashCode() => NoUnitInvCode.GetHashCode();
        }

        public override bool Equals(object obj) => obj is NoUnit;

        public override int GetHashCode() => NoUnitInvCode.GetHashCode();
    }
}
