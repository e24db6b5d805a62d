/*
 * Keeps a preferred destination for the data of each unit family: either a unit to convert values
 * into, or a qualitative family whose label the values fall under. Adding a destination for a
 * family replaces the earlier one. Destination finds the entry by the family of a unit, and
 * Scallar and Data use it to convert one value or a mean, min and max triple.
 * ConversionDestination writes its ends to JSON as InvCode strings and, after reading, looks them
 * up again in the family group passed as the serializer context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace RENDALOR.UoM.Interfaces.SmoothConvert
{
    /// <summary>
    /// Where data of one family go: to a preferred unit, or to a qualitative family.
    /// Written to JSON as codes ("InvCode^Unit"); read back with the <see cref="IFamilyGroup"/> in the serializer's context.
    /// </summary>
    public class ConversionDestination
    {
        public ConversionDestination() { }

        public ConversionDestination(IUnitFamily from, IUnitInfo toUnit)
        {
            From = from;
            ToUnit = toUnit;
        }

        public ConversionDestination(IUnitFamily from, IQualitativeFamily qualitativeFamily)
        {
            From = from;
            QualitativeFamily = qualitativeFamily;
        }

        [JsonIgnore]
        public IUnitFamily From { get; private set; }

        [JsonIgnore]
        public IUnitInfo ToUnit { get; private set; }

        [JsonIgnore]
        public IQualitativeFamily QualitativeFamily { get; private set; }

        [JsonIgnore]
        public bool DestinationIsUnit => ToUnit != null;

        [JsonProperty("from")]
        private string FromCode { get; set; }

        [JsonProperty("to")]
        private string ToCode { get; set; }

        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            FromCode = From?.InvCode;
            // A unit is written as InvCode^Unit and a qualitative family as its bare InvCode; the
            // caret is how reading tells the two apart.
            ToCode = DestinationIsUnit ? ToUnit.Family.InvCode + "^" + ToUnit.Unit : QualitativeFamily?.InvCode;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Reading needs the family group as the StreamingContext's Context object; without it,
            // deserialization fails with a SerializationException.
            var group = context.Context as IFamilyGroup;
            if (group == null)
                throw new SerializationException("The family group must be given in the serializer context.");
            From = FromCode == null ? null : group.FamilyByInvCode(FromCode);
            if (ToCode == null)
                return;
            // Splits at the first caret, so "InvCode^mg/L" gives the family code and the unit
            // "mg/L". A bare code whose family is not qualitative leaves QualitativeFamily null.
            int sep = ToCode.IndexOf('^');
            if (sep >= 0)
                ToUnit = group.UnitInvCode(ToCode.Substring(0, sep), ToCode.Substring(sep + 1));
            else
                QualitativeFamily = group.FamilyByInvCode(ToCode) as IQualitativeFamily;
        }
    }

    /// <summary>
    /// The preferred destinations of the families.
    /// </summary>
    public class ConversionCollection : IUnitConversion
    {
        [JsonProperty("destinations")]
        private List<ConversionDestination> _destinations = new List<ConversionDestination>();

        /// <summary>
        /// Sets the preferred unit of a family.
        /// </summary>
        public void Add(IUnitFamily from, IUnitInfo toUnit)
        {
            // Drops any earlier destination of the family first, so the new one is not hidden
            // behind it in the first-match search of Destination.
            Remove(from);
            _destinations.Add(new ConversionDestination(from, toUnit));
        }

        /// <summary>
        /// Sets the qualitative family that data of a family are shown in.
        /// </summary>
        public void Add(IUnitFamily from, IQualitativeFamily toFamily)
        {
            Remove(from);
            _destinations.Add(new ConversionDestination(from, toFamily));
        }

        public void Remove(IUnitFamily from)
        {
            // Uses the static Equals, so a null family removes the entries whose From is null.
            _destinations.RemoveAll(d => Equals(d.From, from));
        }

        public ConversionDestination Destination(IUnitInfo unit)
        {
            if (unit?.Family == null)
                return null;
            // Entries whose codes did not resolve on reading have null ends and are passed over.
            return _destinations.FirstOrDefault(d => d.From != null && d.From.Equals(unit.Family) && (d.ToUnit != null || d.QualitativeFamily != null));
        }

        public bool GetPreferredUnit(IUnitInfo unit, out IUnitInfo preferred)
        {
            var destination = Destination(unit);
            preferred = destination != null && destination.DestinationIsUnit ? destination.ToUnit : null;
            return preferred != null;
        }

        public bool GetPreferredFamily(IUnitInfo unit, out IQualitativeFamily preferred)
        {
            var destination = Destination(unit);
            preferred = destination != null && !destination.DestinationIsUnit ? destination.QualitativeFamily : null;
            return preferred != null;
        }

        public bool Scallar(double? value, IUnitInfo unit, out double? convertedValue, out IUnitInfo convertedUnit, string smiles)
        {
            convertedValue = null;
            convertedUnit = null;
            var destination = Destination(unit);
            if (destination == null)
                return false;
            if (!destination.DestinationIsUnit)
            {
                // For a qualitative destination the value stays as given; only the unit becomes
                // the label that the value falls under.
                convertedValue = value;
                return unit.ConvertTo(value, destination.QualitativeFamily, out convertedUnit, smiles);
            }
            if (!unit.CanConvertTo(destination.ToUnit))
                return false;
            convertedValue = unit.ConvertTo(value, destination.ToUnit, smiles);
            // A null value may convert to null; only a real value that turns into null counts as a
            // failure.
            if (value.HasValue && !convertedValue.HasValue)
                return false;
            convertedUnit = destination.ToUnit;
            return true;
        }

        public bool Data(double? mean, double? min, double? max, IUnitInfo unit, string smiles, out ConvertData converted)
        {
            converted = null;
            var destination = Destination(unit);
            if (destination == null)
                return false;
            if (!destination.DestinationIsUnit)
            {
                // Only the mean picks the label; min and max keep their original numbers.
                if (!unit.ConvertTo(mean, destination.QualitativeFamily, out IUnitInfo label, smiles))
                    return false;
                converted = new ConvertData(mean, min, max, label);
                return true;
            }
            var to = destination.ToUnit;
            if (!unit.CanConvertTo(to))
                return false;
            var data = new ConvertData(unit.ConvertTo(mean, to, smiles), unit.ConvertTo(min, to, smiles), unit.ConvertTo(max, to, smiles), to);
            // Each of mean, min and max must keep its presence: a value that was given but did not
            // convert makes the whole call fail.
            if (mean.HasValue != data.MeanValue.HasValue || min.HasValue != data.MinValue.HasValue || max.HasValue != data.MaxValue.HasValue)
                return false;
            converted = data;
            return true;
        }
    }
}
