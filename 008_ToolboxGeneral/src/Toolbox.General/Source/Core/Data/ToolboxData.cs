/*
 * Static helpers that check whether data points are valid, convert them to preferred units and
 * turn them into display text. The validity checks (IsValid, InvalidReason) come first in every
 * text routine, so invalid or incomplete data produce an error, timeout or invalid-data message
 * instead of a number. The text routines go through ConvertData, which sends IScalarData to the
 * IData overload, tries a MolWeight override first and then the supplied conversion, and falls
 * back to the unconverted values when conversion fails. FormatDouble picks a numeric format from
 * the significant digits or from the size of the number. The remaining helpers map value types to
 * default aggregation types and convert aggregation types to and from resource captions.
 */
using System;
using System.Collections.Generic;
using Toolbox.Declarations;
using Toolbox.General.Metadata;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.SmoothConvert;

namespace Toolbox.General.Data
{
    /// <summary>
    /// Utility class for data handling.
    /// </summary>
    public static class DataValueTools
    {
        public const string DataValueCaption = "Value";
        public const string OriginalDataValueCaption = "Original value";
        public const string OriginalChemCas = "Origin chemical CAS";

        /// <summary>
        /// Checks whether scalar data are valid - that means neither error nor timeout nor unit is null.
        /// Or
        /// Checks whether data is valid - that means neither error nor timeout nor unit is null.
        /// And
        /// For qualitative data also value is not null.
        /// </summary>
        /// <param name="scalar">Tested data.</param>
        /// <returns>Whether data is valid.</returns>
        public static bool IsValid(this IScalarData scalar)
        {
            // Incomplete calculations are invalid whatever their unit. Full IData points go to the
            // IData overload, which also accepts points that have only a min or max.
            switch(scalar)
            {
                case IIncompleteCalculation _:
                    return false;
                case IData d:
                    return d.IsValid();
            }

            // Null data or a missing unit is invalid. Any value makes the point valid. Without a
            // value, only a qualitative family (not NoUnit) counts, because the unit label itself
            // is what gets displayed for such data.
            if (scalar?.Unit == null)
                return false;
            if (scalar.Value.HasValue)
                return true;
            if (scalar.Unit is NoUnit)
                return false;
            return scalar.Unit.Family is IQualitativeFamily;
        }

        /// <summary>
        /// Checks whether data is valid - that means neither error nor timeout nor unit is null.
        /// And
        /// For qualitative data also value is not null.
        /// </summary>
        /// <param name="data">Tested data.</param>
        /// <returns>Whether data is valid.</returns>
        public static bool IsValid(this IData data)
        {
            if (data is IIncompleteCalculation)
                return false;

            // QSAR predictions are accepted before the unit check, so they count as valid even
            // with no unit and no value.
            if (data is IDefinedDataType dataType)
                if (dataType.DataType == DataType.PredictionQsar)
                    return true;

            // Otherwise the point needs a unit and at least one of mean, min or max. For example,
            // a range from 2 to 5 with no mean is valid.
            if (data?.Unit == null)
                return false;
            if (data.Value.HasValue || data.MaxValue.HasValue || data.MinValue.HasValue)
                return true;
            if (data.Unit is NoUnit)
                return false;
            return data.Unit.Family is IQualitativeFamily;
        }

        /// <summary>
        /// Check whether data point has qualitative unit family.
        /// </summary>
        /// <param name="data">Tested data.</param>
        /// <returns>Whether data point has qualitative unit family.</returns>
        public static bool IsCategorical(this IScalarData data)
        {
            // Null-safe: a null point or a null unit gives false.
            return data?.Unit?.Family is IQualitativeFamily;
        }

        /// <summary>
        /// Checks weather IData contains only mean value (no min, max).
        /// </summary>
        /// <param name="data">IData for check.</param>
        /// <returns>If this dataPoint has only one value (so it's instance of IScalarData).</returns>
        public static bool IsScalarData(this IData data)
        {
            // Only min and max are checked, so a point with a mean and no range counts as scalar.
            // data must not be null, because its members are read directly.
            bool isScalar = data.MinValue == null && data.MaxValue == null;
            return isScalar;
        }

        public static bool IsPrediction(this IData data)
        {
            // Only data that declare a DataType can be predictions; the decision is then made by
            // DataTypeHelper.IsPrediction.
            var d = data as IDefinedDataType;
            if (d == null)
                return false;
            return d.DataType.IsPrediction();
        }

        /// <summary>
        /// Returns the preferred unit for the unit. The preference is defined by the supplied conversion collection
        /// default values. If there is no preference default unit of the family is returned.
        /// If fromUnit cannot be converted to the base unit of the family then the fromUnit is returned.
        /// </summary>
        /// <param name="fromUnit">conversion source.</param>
        /// <param name="preferredConv">Conversion collection holding preference.</param>
        /// <returns></returns>
        public static IUnitInfo PreferredUnitString(this IUnitInfo fromUnit, ConversionCollection preferredConv)
        {
            // With no collection, or no destination for this unit, the source unit is returned
            // unchanged.
            if (preferredConv == null)
                return fromUnit;

            var destination = preferredConv.Destination(fromUnit);

            if (destination == null)
                return fromUnit;

            // An explicit preferred unit wins outright.
            if (destination.DestinationIsUnit) //preferred unit
                return destination.ToUnit;

            // Ratio units map directly to the base unit of the qualitative family, without a
            // conversion test.
            if (fromUnit.Family is IRatioFamily) //ratio converted
                return ((IUnitFamily) destination.QualitativeFamily).BaseUnit; 

            // Other units must convert into the qualitative family, or the source unit is kept.
            // Only the success of that conversion matters: its output unit is discarded and the
            // family's base unit is returned.
            if (!fromUnit.ConvertTo(null, destination.QualitativeFamily, out IUnitInfo outFam))
                return fromUnit;

            return ((IUnitFamily)destination.QualitativeFamily).BaseUnit; //qualitative converted
        }

        public static string UnknownMetaData(string metaDataTitle)
        {
            return string.Format(Resource1.UnknownMetaData, metaDataTitle);
        }

        public static string UnitToString(IUnitInfo info)
        {
            if (info == null)
                return string.Empty;

            // Custom families display the family name instead of the unit. A ratio family with
            // format operations puts the unit first, so unit "x" in family "F" gives "x F".
            if (info.Family is ICustomFamily)
            {
                if (info.Family is IRatioFamily && info.Operations != UnitFormatOptions.None)
                {
                    return info.Unit + " " + info.Family.Name;
                }
                return info.Family.Name;
            }
            return info.Unit;
        }

        /// <summary>
        /// Creates a text representation of given value - number, text, qualifier.
        /// </summary>
        /// <param name="metaData">Value to create representation from.</param>
        /// <param name="fo">Applicable format options.</param>
        /// <returns>Text representation of given value</returns>
        public static string GetMetaDataText(IMetaData metaData, IToolboxFormatOptions fo, IFamilyGroup allFamilies)
        {
            // String metadata is returned as is. Data metadata is formatted numerically, with time
            // shown in a readable unit. Any other metadata type gives a fixed placeholder.
            var v = metaData as IStringMetaData;
            if (v != null)
            {
                return v.Value;
            }

            var dv = metaData as IDataMetaData;
            if (dv == null)
            {
                return "Unknown metadata type?";
            }

            string numeric = FormatNumericMetaData(dv, fo, allFamilies);
            return numeric;
        }

        private static string FormatQualitativeUnit(IUnitInfo unit, bool addFamily)
        {
            // Qualitative values are shown by their unit label, optionally followed by the family
            // name in parentheses.
            return addFamily ? unit.Unit + " (" + unit.Family.Name + ")" : unit.Unit;
        }

        /// <summary>
        /// Gets string possible containing range and also value.
        /// </summary>
        /// <param name="min">Min value.</param>
        /// <param name="max">Max value.</param>
        /// <param name="notApplicableStr">Replacement of invalid value.</param>
        /// <param name="formatOptions">Applicable options for formatting double values.</param>
        /// <returns>String possible containing range and also value.</returns>
        public static string GetMinMaxString(IScalarData min, IScalarData max, string notApplicableStr, IToolboxFormatOptions formatOptions)
        {
            // A valid numeric min is required; without one the caller's placeholder is returned.
            if (min == null || !IsValid(min) || !min.Value.HasValue)
                return notApplicableStr;

            string minStr = FormatDouble(min.Value.Value, formatOptions);

            // A missing max, or a max equal to min, collapses the result to one number. Otherwise,
            // with min 2, max 5, separator "-" and no significant digits set, the result is "2.00
            // - 5.00".
            if (max == null || !max.Value.HasValue || Equals(min.Value, max.Value))
                return minStr;

            return minStr + " " + formatOptions.RangeSeparator + " " + FormatDouble(max.Value.Value, formatOptions);
        }

        public static string ScalarToText(this IScalarData scalarData, IToolboxFormatOptions fo, string smiles, out string usedUnit, bool addFamilyName = false,
            bool skipUnit = false)
        {
            // Default shown when the point cannot supply a unit; the qualitative branch below
            // returns without changing it.
            usedUnit = "<no units>";
            if (scalarData == null || !IsValid(scalarData))
                return Resource1.Data_InvalidData + ": " + InvalidReason(scalarData);

            // IData points are handed to DataPointText with conversion to preferred units.
            // skipUnit does not reach that path, so the unit is written whenever it is present.
            var data = scalarData as IData;
            if (data != null)
            {
                return data.DataPointText(fo, smiles, out usedUnit, true, addFamilyName);
            }

            var conv = scalarData.ConvertData(fo.Conversion, smiles);

            if (conv.Unit.Family is IQualitativeFamily)
            {
                return FormatQualitativeUnit(conv.Unit, addFamilyName);
            }

            // The qualifier text comes before the number. A missing mean is formatted as 0,
            // because GetValueOrDefault is used.
            string result = conv.Qualifier.ToText() + FormatDouble(conv.MeanValue.GetValueOrDefault(), fo);

            usedUnit = conv.Unit.Unit;
            if (!string.IsNullOrEmpty(conv.Unit.Unit) && !skipUnit)
                result += " " + usedUnit;

            return result;
        }

        public static string DataPointText(this IScalarData dataPoint, IToolboxFormatOptions fo, string smiles, out string usedUnit, bool convert2Preferred = true, bool addFamilyName = false, bool writeUnit = true)
        {
            // Incomplete calculations return their error type or timeout text directly. Other
            // invalid points get the generic invalid-data message plus InvalidReason.
            if (dataPoint == null || !IsValid(dataPoint))
            {
                usedUnit = string.Empty;
                switch(dataPoint)
                {
                    case IIncompleteCalculation i:
                        switch(i)
                        {
                            case IErrorCalculation e: return e.ErrorType;
                            case ITimeOutCalculation t: return FormatTimeOutCalc(t.Milliseconds);
                        }
                        break;

                }
                return Resource1.Data_InvalidData + ": " + InvalidReason(dataPoint);
            }

            // With convert2Preferred false, ConvertData gets a null conversion and returns the
            // values unconverted.
            var conv = ConvertData(dataPoint, convert2Preferred ? fo.Conversion : null, smiles);

            // For qualitative results usedUnit receives the family name, whereas the numeric path
            // below sets it to the unit label.
            if (conv.IsValid && conv.Unit.Family is IQualitativeFamily)
            {
                usedUnit = conv.Unit.Family.Name;
                return FormatQualitativeUnit(conv.Unit, addFamilyName);
            }

            string result;
            // Example with separator "-", empty qualifiers and no significant digits: mean 3 with
            // range 2 to 5 gives "3.00 (2.00-5.00)". A range with no mean gives "2.00-5.00". A min
            // alone gives "2.00-", a max alone gives "-5.00", and no numbers at all give "???".
            if (conv.MeanValue != null)
            {
                result = conv.Qualifier.ToText() + FormatDouble(conv.MeanValue.Value, fo);
                if (conv.MinValue != null && conv.MaxValue != null)
                    result += " (" + conv.MinQualifier.ToText() + FormatDouble(conv.MinValue.Value, fo) + fo.RangeSeparator + conv.MaxQualifier.ToText() + FormatDouble(conv.MaxValue.Value, fo) + ")";
            }
            else if (conv.MinValue != null && conv.MaxValue != null)
                result = conv.MinQualifier.ToText() + FormatDouble(conv.MinValue.Value, fo) + fo.RangeSeparator + conv.MaxQualifier.ToText() + FormatDouble(conv.MaxValue.Value, fo);
            else if (conv.MinValue != null)
                result = conv.MinQualifier.ToText() + FormatDouble(conv.MinValue.Value, fo) + fo.RangeSeparator;
            else if (conv.MaxValue != null)
                result = fo.RangeSeparator + conv.MaxQualifier.ToText() + FormatDouble(conv.MaxValue.Value, fo);
            else
                result = "???";

            usedUnit = conv.Unit.Unit;
            // The unit is appended only when writeUnit is set and the label is not blank.
            if (writeUnit && !string.IsNullOrWhiteSpace(usedUnit))
                result += " " + usedUnit;

            // The family name goes after the unit, in parentheses.
            if (addFamilyName)
                return result + " (" + conv.Unit.Family.Name + ")";

            return result;
        }

        public static ToolboxConverData ConvertData(this IData dataPoint, IUnitConversion conversion, string smiles)
        {
            // A null conversion means no preference: an unconverted copy of the point is returned.
            if (conversion == null)
                return new ToolboxConverData(dataPoint);


            // MolWeight path: used only for data that carry a MolWeight and whose unit family can
            // convert with an overriding MolWeight.
            var mw = dataPoint as IDataWithMolWeight;
            if (mw != null)
                if (mw.Unit.Family is IConvertToGramScaleOverrideMolW gMethod)
                {
                    IUnitInfo toUnit = null;
                    double? convVal = null;
                    // Needs a MolWeight, a preferred unit and a successful conversion. The result
                    // keeps only the mean, qualifier and unit, so min, max and their qualifiers
                    // are dropped.
                    var res = mw.MolWeight.HasValue && conversion.GetPreferredUnit(mw.Unit, out toUnit) && toUnit != null
                              && gMethod.ConvertToWithOverrideMolWeight(mw.Unit, mw.Value, toUnit, out convVal, mw.MolWeight.Value);
                    if (res)
                        return new ToolboxConverData()
                        {
                            MeanValue = convVal,
                            Qualifier = dataPoint.Qualifier,
                            Unit = toUnit,
                        };
                    // Any failure on the MolWeight path returns the point unconverted; the general
                    // conversion below is not tried.
                    return new ToolboxConverData(dataPoint);
                }

            // The general conversion uses OwnValue (not Value) together with min and max. If it
            // fails, the point is returned unconverted.
            if (!conversion.Data(dataPoint.OwnValue, dataPoint.MinValue, dataPoint.MaxValue, dataPoint.Unit, smiles,
                out ConvertData conv))
            {
                return new ToolboxConverData(dataPoint);
            }

            // The qualifiers are copied from the source point onto the converted values.
            ToolboxConverData convertedData = new ToolboxConverData(conv)
            {
                Qualifier = dataPoint.Qualifier,
                MinQualifier = dataPoint.MinQualifier,
                MaxQualifier = dataPoint.MaxQualifier
            };
            convertedData.CheckOrderOfValues(dataPoint.Unit);

            return convertedData;
        }
        /// <summary>
        /// Gets value from datapoint in following order: own value, max if min is null, min if max is null, otherwise average of min and max.
        /// </summary>
        /// <param name="d">Data to get value from.</param>
        /// <returns>Value from data.</returns>
        public static double? GetDataValue(this IData d)
        {
            // Precedence: own value, then min when there is no max, then max when there is no min,
            // then the midpoint. For example, min 2 and max 6 give 4, and a point with nothing set
            // gives null.
            if (d.OwnValue != null)
                return d.OwnValue;

            if (d.MaxValue == null)
                return d.MinValue;

            if (d.MinValue == null)
                return d.MaxValue;

            return (d.MinValue + d.MaxValue) / 2;
        }

        public static ToolboxConverData ConvertData(this IScalarData dataPoint, IUnitConversion conversion, string smiles)
        {
            // Full IData points use the IData overload, so their ranges and any MolWeight override
            // are handled there.
            switch(dataPoint)
            {
                case IData d:
                    return d.ConvertData(conversion, smiles);
            }


            // Scalar path: with no conversion, or a failed one, the original value, qualifier and
            // unit are returned.
            if (conversion == null || !conversion.Scallar(dataPoint.Value, dataPoint.Unit, out double? convValue,
                out IUnitInfo convUnit, smiles))
            {
                return new ToolboxConverData() { MeanValue = dataPoint.Value, Qualifier = dataPoint.Qualifier, Unit = dataPoint.Unit };
            }

            ToolboxConverData convertedData = new ToolboxConverData()
            {
                MeanValue = convValue,
                Qualifier = dataPoint.Qualifier,
                Unit = convUnit
            };
            convertedData.CheckOrderOfValues(dataPoint.Unit);

            return convertedData;
        }

        public static IData ToPreferred(this IData dataPoint, IUnitConversion conversion, string smiles)
        {
            var converData = dataPoint.ConvertData(conversion, smiles);
            // A new ToolboxData is built from the converted values, including range and
            // qualifiers, and returned in place of the input.
            var newData = new ToolboxData(
                converData.MeanValue, converData.Qualifier, converData.Unit,
                converData.MinValue, converData.MinQualifier, converData.MaxValue, converData.MaxQualifier);

            return newData;
        }

        public static IScalarData ToPreferred(this IScalarData dataPoint, IUnitConversion conversion, string smiles)
        {
            switch(dataPoint)
            {
                case IData d:
                    return d.ToPreferred(conversion, smiles);
            }

            var converData = dataPoint.ConvertData(conversion, smiles);
            // Plain scalars become a new ScalarData holding the converted mean, qualifier and
            // unit.
            var newData = new ScalarData(converData.MeanValue, converData.Qualifier, converData.Unit);

            return newData;
        }




        public static int CompareData(IData d1, IData d2, string smiles, IUnitConversion conversion, bool inPreferred)
        {
            // Converting both points first puts same-family values into the same unit before they
            // are compared.
            if (inPreferred)
            {
                d1 = ToPreferred(d1, conversion, smiles);
                d2 = ToPreferred(d2, conversion, smiles);
            }

            // Invalid points sort before valid ones, and two invalid points compare equal.
            if (!d1.IsValid())
                return !d2.IsValid() ? 0 : -1;
            if (!d2.IsValid())
                return 1;

            // Within one family, qualitative data are ordered by the ordinal order of their unit
            // labels. Numeric data are ordered by Value, falling back to GetDataValue, and
            // Nullable.Compare sorts null first.
            if (d1.Unit.Family.Equals(d2.Unit.Family))
            {
                if (d1.Unit.Family is IQualitativeFamily)
                    return string.CompareOrdinal(d1.Unit.Unit,
                        d2.Unit.Unit);
                return Nullable.Compare(d1.Value ?? d1.GetDataValue(), d2.Value ?? d2.GetDataValue());
            }

            // Points from different families are ordered only by family name; their values are
            // ignored.
            return string.CompareOrdinal(d1.Unit.FamilyName, d2.Unit.FamilyName);
        }

        public static string FormatNumericMetaData(this IScalarData value, IToolboxFormatOptions fo, IFamilyGroup familyGroup)
        {
            string result;

            // Values in the group's time family get the readable time format; all others are
            // formatted as ordinary data points with no SMILES.
            if (value.Unit.Family.Equals(familyGroup.Time))
                result = value.TimeToText(fo);
            else
                result = value.DataPointText(fo, "", out string _);

            return result;
        }

        public static string TimeToText(this IScalarData dataPoint, IToolboxFormatOptions fo)
        {
            if (dataPoint == null || !IsValid(dataPoint))
            {
                return Resource1.Data_InvalidData + ": " + InvalidReason(dataPoint);
            }

            // Families without an "h" unit cannot be rescaled, so they fall back to plain data
            // point text.
            if (!dataPoint.Unit.Family.Unit("h", out IUnitInfo toHours))
                return dataPoint.DataPointText(fo, "", out string _, true);

            // Thresholds in hours: below 1 hour use seconds or minutes, up to 100 hours stay in
            // hours, up to 24 * 365 use days, and above that use years.
            double shortCutOff = 1;
            double longCutOff = 100;

            IScalarData primaryConv = ToolboxGeneralDataTools.ConvertScalar(dataPoint, toHours, string.Empty);
            if (primaryConv == null || !IsValid(primaryConv))
                return Resource1.Data_InvalidData + ": " + InvalidReason(primaryConv);
            double dataInHours = primaryConv.Value.Value;

            //correct unit
            IUnitInfo unit;
            // Trace: 0.5 h is below 1 and above 1/60, so it becomes minutes (30). 0.01 h is below
            // 1/60, so it becomes seconds (36). 50 h stays in hours. 200 h becomes days.
            if (dataInHours < shortCutOff)
            {
                if (dataInHours < shortCutOff / 60)
                    dataPoint.Unit.Family.Unit("Seconds", out unit);
                else
                    dataPoint.Unit.Family.Unit("Minutes", out unit);
            }
            else if (dataInHours <= longCutOff)
                unit = toHours;
            else if (dataInHours <= 24 * 365)
                dataPoint.Unit.Family.Unit("Days", out unit);
            else
                dataPoint.Unit.Family.Unit("Years", out unit);

            // If the family has no unit with the chosen name, or the final conversion fails, the
            // point is shown in its own unit instead.
            if (unit == null) return dataPoint.DataPointText(fo, "", out string _);

            IScalarData finalConv = ToolboxGeneralDataTools.ConvertScalar(dataPoint, unit, string.Empty);
            if (finalConv == null) return dataPoint.DataPointText(fo, "", out string _);

            return finalConv.DataPointText(fo, "", out string _);
        }

        /// <summary>
        /// Uses the options' significant digits and culture.
        /// </summary>
        public static string FormatDouble(double number, IToolboxFormatOptions formatOptions)
        {
            return FormatDouble(number, formatOptions.SignificantDigits, formatOptions.CurrentCulture);
        }

        public static string FormatTimeOutCalc(int timeoutMs)
        {
            return string.Format("Timeout: {0}ms", timeoutMs);
        }

        public static string InvalidReason(IScalarData data)
        {
            // Incomplete calculations report their error type or timeout. After that come null
            // data, then a missing unit. Qualitative data have no reason text.
            switch(data)
            {
                case IIncompleteCalculation i:
                    switch(i)
                    {
                        case IErrorCalculation e: return e.ErrorType;
                        case ITimeOutCalculation t: return FormatTimeOutCalc(t.Milliseconds);
                    }
                    break;
            }

            if (data == null)
                return Resource1.Data_NoData;

            if (data.Unit == null)
                return Resource1.Data_NoUnit;

            if (data.Unit.Family is IQualitativeFamily)
                return string.Empty;

            if (IsValid(data))
                return Resource1.Data_NoValue;

            return string.Empty;
        }
        public static string FormatDouble(double? number, string nullReplacement, int significantDigits = -1, IFormatProvider formatProvider = null)
        {
            // A null number returns the caller's replacement text instead of being formatted.
            if (!number.HasValue)
                return nullReplacement;

            return FormatDouble((double)number, significantDigits, formatProvider);
        }

        public static string FormatDouble(double number, int significantDigits = -1, IFormatProvider formatProvider = null)
        {
            string format;
            // Positive significant digits use the general "G" format. Otherwise the format depends
            // on the size of the number: below 1e-30 gives "0.00"; 0.005 gives "5E-3"; 0.05 gives
            // "0.0500"; 0.5 gives "0.500"; 5 gives "5.00"; 50 gives "50.0"; 500 gives "500"; 12345
            // gives "1.23E4".
            if (significantDigits > 0)
            {
                format = "G" + significantDigits;
            }
            else
            {
                double temp = Math.Abs(number);
                if (temp < 1)
                {
                    //number < 1
                    if (temp < 1e-30)
                    {
                        format = "F2";
                    }
                    else if (temp < 0.01)
                    {
                        format = "0.##E0";
                    }
                    else
                    {
                        if (temp < 0.1)
                            format = "F4"; //0.01-0.1
                        else
                            format = "F3"; //0.1-1
                    }
                }
                else
                {
                    //number < 10
                    if (temp < 10)
                    {
                        format = "F2";
                    }
                    else
                    {
                        if (temp < 100)
                        {
                            format = "F1";
                        }
                        else
                        {
                            if (temp < 1000)
                                format = "F0"; //100-1000
                            else
                                format = "0.##E0";
                        }
                    }
                }
            }

            // Without a provider the current culture decides the decimal separator.
            if (formatProvider != null)
                return number.ToString(format, formatProvider);
            return number.ToString(format);
        }

        public static DataAggregationType DefaultAggregationTypeForYData(this DataValueType dataType)
        {
            // String and text values are not aggregated; every other value type defaults to the
            // arithmetic mean.
            switch (dataType)
            {
                case DataValueType.String:
                case DataValueType.Text:
                    return DataAggregationType.None;
                default:
                    return DataAggregationType.ArithmeticMean;
            }
        }

        public static DataAggregationType DefaultAggregationTypeForXDescriptor(this DataValueType dataType)
        {
            switch (dataType)
            {
                case DataValueType.String:
                case DataValueType.Text:
                    return DataAggregationType.None;
                default:
                    return DataAggregationType.ArithmeticMean;
            }
        }

        public static DataAggregationType DefaultAggregationTypeForReadAcross(this DataValueType dataType)
        {
            // For read-across, string values default to Mode and text values to HighestMode; other
            // types use the arithmetic mean.
            switch (dataType)
            {
                case DataValueType.String:
                    return DataAggregationType.Mode;
                case DataValueType.Text:
                    return DataAggregationType.HighestMode;
                default:
                    return DataAggregationType.ArithmeticMean;
            }
        }


        public static DataAggregationType DefaultAggregationTypeForIndependentMOA(this DataValueType dataType)
        {
            // Same defaults as read-across: Mode for strings, HighestMode for text, arithmetic
            // mean otherwise.
            switch (dataType)
            {
                case DataValueType.String:
                    return DataAggregationType.Mode;
                case DataValueType.Text:
                    return DataAggregationType.HighestMode;
                default:
                    return DataAggregationType.ArithmeticMean;
            }
        }

        public static string GetDataAggregationName(this DataAggregationType aggregationType)
        {
            // Known types map to resource captions; any unmapped value falls back to its enum
            // name.
            switch (aggregationType)
            {
                case DataAggregationType.None:
                    return ResourceDataAggregation.AggregationTypeCaption_All;
                case DataAggregationType.ArithmeticMean:
                    return ResourceDataAggregation.AggregationTypeCaption_ArithmeticMean;
                case DataAggregationType.Minimal:
                    return ResourceDataAggregation.AggregationTypeCaption_Minimal;
                case DataAggregationType.Maximal:
                    return ResourceDataAggregation.AggregationTypeCaption_Maximal;
                case DataAggregationType.GeometricMean:
                    return ResourceDataAggregation.AggregationTypeCaption_GeometricMean;
                case DataAggregationType.Median:
                    return ResourceDataAggregation.AggregationTypeCaption_Median;
                case DataAggregationType.LowerMedian:
                    return ResourceDataAggregation.AggregationTypeCaption_LowerMedian;
                case DataAggregationType.HigherMedian:
                    return ResourceDataAggregation.AggregationTypeCaption_HigherMedian;
                case DataAggregationType.Mode:
                    return ResourceDataAggregation.AggregationTypeCaption_Mode;
                case DataAggregationType.LowestMode:
                    return ResourceDataAggregation.AggregationTypeCaption_LowestMode;
                case DataAggregationType.HighestMode:
                    return ResourceDataAggregation.AggregationTypeCaption_HighestMode;
            }

            return aggregationType.ToString();
        }

        /// <summary>
        /// Captions match case-insensitively under the invariant culture. Any other text goes to
        /// Enum.Parse, which is case-sensitive and throws for unknown names. aggregationName must
        /// not be null.
        /// </summary>
        public static DataAggregationType FromDataAggregationName(this string aggregationName)
        {
            if (aggregationName.Equals(ResourceDataAggregation.AggregationTypeCaption_All, StringComparison.InvariantCultureIgnoreCase))
                return DataAggregationType.None;

            if (aggregationName.Equals(ResourceDataAggregation.AggregationTypeCaption_ArithmeticMean, StringComparison.InvariantCultureIgnoreCase))
                return DataAggregationType.ArithmeticMean;

            if (aggregationName.Equals(ResourceDataAggregation.AggregationTypeCaption_Minimal, StringComparison.InvariantCultureIgnoreCase))
                return DataAggregationType.Minimal;

            if (aggregationName.Equals(ResourceDataAggregation.AggregationTypeCaption_Maximal, StringComparison.InvariantCultureIgnoreCase))
                return DataAggregationType.Maximal;

            if (aggregationName.Equals(ResourceDataAggregation.AggregationTypeCaption_GeometricMean, StringComparison.InvariantCultureIgnoreCase))
                return DataAggregationType.GeometricMean;

            if (aggregationName.Equals(ResourceDataAggregation.AggregationTypeCaption_Median, StringComparison.InvariantCultureIgnoreCase))
                return DataAggregationType.Median;

            if (aggregationName.Equals(ResourceDataAggregation.AggregationTypeCaption_LowerMedian, StringComparison.InvariantCultureIgnoreCase))
                return DataAggregationType.LowerMedian;

            if (aggregationName.Equals(ResourceDataAggregation.AggregationTypeCaption_HigherMedian, StringComparison.InvariantCultureIgnoreCase))
                return DataAggregationType.HigherMedian;

            if (aggregationName.Equals(ResourceDataAggregation.AggregationTypeCaption_Mode, StringComparison.InvariantCultureIgnoreCase))
                return DataAggregationType.Mode;

            if (aggregationName.Equals(ResourceDataAggregation.AggregationTypeCaption_LowestMode, StringComparison.InvariantCultureIgnoreCase))
                return DataAggregationType.LowestMode;

            if (aggregationName.Equals(ResourceDataAggregation.AggregationTypeCaption_HighestMode, StringComparison.InvariantCultureIgnoreCase))
                return DataAggregationType.HighestMode;

            return (DataAggregationType) Enum.Parse(typeof(DataAggregationType), aggregationName);
        }

        /// <summary>
        /// Formats a chemical's value with its unit, converted to the preferred unit when possible.
        /// </summary>
        /// <param name="value">Value to format.</param>
        /// <param name="unit">Unit of the value.</param>
        /// <param name="smiles">Structure used by the conversion.</param>
        /// <param name="conversion">Conversion holding the preferred units.</param>
        /// <param name="result">Formatted text.</param>
        /// <returns>Whether a usable value was formatted.</returns>
        public static bool FormatChemicalData(double? value, IUnitInfo unit, string smiles, IUnitConversion conversion, out string result)
        {
            string text;
            string unitText = "";
            double? convValue;
            IUnitInfo convUnit;

            // Text and string units have no number to show. The preferred family's unit label is
            // used when a preferred family exists and the conversion succeeds; otherwise the
            // original label is used.
            if (unit.ValueType == DataValueType.Text || unit.ValueType == DataValueType.String)
            {
                if (conversion.GetPreferredFamily(unit, out IQualitativeFamily _) && conversion.Scallar(null, unit, out convValue, out convUnit, smiles))
                    text = convUnit.Unit;
                else
                    text = unit.Unit;
            }
            else
            {
                // Numeric units switch to the preferred unit only when one exists and the
                // conversion yields a value. Otherwise the original value and unit are kept.
                if (!(conversion.GetPreferredUnit(unit, out convUnit) && conversion.Scallar(value, unit, out convValue, out convUnit, smiles)) || !convValue.HasValue)
                {
                    convValue = value;
                    convUnit = unit;
                }

                // A conversion can land in a text or string unit, in which case that unit's label
                // becomes the text.
                if (convUnit.ValueType == DataValueType.String || convUnit.ValueType == DataValueType.Text)
                {
                    text = convUnit.Unit;
                }
                else
                {
                    // A null value is formatted as "-", followed by the unit label.
                    text = FormatDouble(convValue, "-");
                    unitText = convUnit != null ? " " + convUnit.Unit : "";
                }
            }

            result = text + unitText;
            // Returns false for empty text or "-". For example, a numeric unit with a null value
            // gives "-" plus the unit and returns false.
            return !string.IsNullOrEmpty(text) && !text.Equals("-");
        }
    }
}
