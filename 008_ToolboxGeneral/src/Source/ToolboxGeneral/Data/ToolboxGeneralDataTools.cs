/*
 * Converts, compares and aggregates scalar and ranged measurement data across units. Unit
 * conversions go through IsUnitConversionConsistent, which tests whether a conversion rises or
 * falls. A falling conversion reverses the qualifiers and swaps the range ends. Categorical values
 * are handled as indexes into the family's unit list taken in reverse order, and
 * GetCategoricalUnitIndex, ConvertCategoricalDataToNewScalarData and
 * AggregateCategoricalDataManyValues all depend on that same reversed order. The aggregation entry
 * points pick a strategy from the entry count through the private Decide methods. They then reduce
 * the converted values with AggregateValues, which computes minima, maxima, means, medians and
 * modes, with or without weights.
 */
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Options;
using System;
using System.Collections.Generic;
using System.Linq;
using Toolbox.General.Exceptions;
using Toolbox.General.UoM;
using RENDALOR.Math.Base;
using RENDALOR.Math.Statistics;

namespace Toolbox.General.Data
{
    /// <summary>
    /// Holds no fields and every member is static, so no state is shared between calls and they can
    /// be made in any order.
    /// </summary>
    public static class ToolboxGeneralDataTools
    {
        /// <summary>
        /// Unknown counts as continuous, so data with an unknown value type goes down the
        /// continuous path in AggregateData.
        /// </summary>
        public static bool IsContinuousData(this DataValueType dataType)
        {
            return dataType == DataValueType.ContinousData || dataType == DataValueType.Unknown;
        }
        public static bool IsContinuousData(IUnitInfo unit)
        {
            return ToolboxGeneralDataTools.IsContinuousData(unit.ValueType);
        }
        /// <summary>
        /// A null unit, or a family that is not an IQualitativeFamily, gives false.
        /// ConvertDataToScalarData uses this test to choose the categorical path.
        /// </summary>
        public static bool IsCategoricalData(this IUnitInfo unit)
        {
            return unit?.Family is IQualitativeFamily;
        }
        /// <summary>
        /// Converts 1.0 and 1.01 and returns true only when both results exist and the second is
        /// strictly larger, meaning the conversion keeps order. A falling mapping such as a
        /// reciprocal, or a null result, gives false, and callers then reverse qualifiers and swap
        /// min and max.
        /// </summary>
        public static bool IsUnitConversionConsistent(IUnitInfo fromUnit, IUnitInfo toUnit, string structure)
        {
            double? value = 1.0;
            double? value2 = 1.01;
            double? num = fromUnit.ConvertTo(value, toUnit, structure);
            double? num2 = fromUnit.ConvertTo(value2, toUnit, structure);
            double? num3 = num;
            double? num4 = num2;
            // Both HasValue checks are needed because GetValueOrDefault turns a missing result
            // into 0, and that alone could make the comparison true.
            return num3.GetValueOrDefault() < num4.GetValueOrDefault() && num3.HasValue & num4.HasValue;
        }
        /// <summary>
        /// Scans for the smallest and largest usable items. When none qualify, both out parameters
        /// stay null and false is returned.
        /// </summary>
        public static bool GetConsistentScalarMinMax(IEnumerable<IScalarData> scalarData, out IScalarData min, out IScalarData max)
        {
            min = null;
            max = null;
            foreach (IScalarData scalarData2 in scalarData)
            {
                // Skips null items, items that DataValueTools rejects and items without a value,
                // so they neither seed nor change min and max.
                bool flag = !(scalarData2 != null) || !DataValueTools.IsValid(scalarData2) || !scalarData2.Value.HasValue;
                if (!flag)
                {
                    // The first usable item seeds both ends, so a single usable item is returned
                    // as both min and max.
                    if (min == null)
                    {
                        min = scalarData2;
                        max = scalarData2;
                    }
                    else
                    {
                        // Values are compared raw, with no conversion. Every later item must
                        // therefore have a unit equal to the first one's, and a mismatch throws.
                        if (!Equals(min.Unit, scalarData2.Unit))
                        {
                            throw new InvalidOperationException("Inconsistent units comparison: " + min.Unit + " and " + scalarData2.Unit);
                        }

                        // The comparisons are strict, so the earlier item wins a tie. With values
                        // 3, 1, 1 the first 1 stays as min.
                        if (min.Value.Value > scalarData2.Value.Value)
                        {
                            min = scalarData2;
                        }
                        if (max.Value.Value < scalarData2.Value.Value)
                        {
                            max = scalarData2;
                        }
                    }
                }
            }
            return min != null;
        }
        

        /// <summary>
        /// Returns the same instance when the units are equal. IData goes through ConvertData,
        /// which can return null. A plain scalar must be valid or this method throws.
        /// </summary>
        public static IScalarData ConvertScalar(this IScalarData data, IUnitInfo toUnit, string structure)
        {
            if (Equals(data.Unit, toUnit))
            {
                return data;
            }
            IData data2;
            if ((data2 = (data as IData)) != null)
            {
                return ToolboxGeneralDataTools.ConvertData(data2, toUnit, structure);
            }
            if (!DataValueTools.IsValid(data))
            {
                throw new InvalidOperationException("Cannot convert invalid scalar data");
            }
            DataQualifier dataQualifier = data.Qualifier;
            // The value is converted as it is. Only the qualifier depends on the direction, and it
            // is passed through GetReversedDataQualifier when the conversion falls.
            double? value = data.Unit.ConvertTo(data.Value, toUnit, structure);
            if (!ToolboxGeneralDataTools.IsUnitConversionConsistent(data.Unit, toUnit, structure))
            {
                dataQualifier = dataQualifier.GetReversedDataQualifier();
            }
            return new ScalarData(value, dataQualifier, toUnit);
        }

        /// <summary>
        /// Returns the input when the units are equal. Returns null when the data is invalid or
        /// CanConvertTo rejects the target unit. Otherwise builds a new ToolboxData from the
        /// converted OwnValue, MinValue and MaxValue.
        /// </summary>
        public static IData ConvertData(this IData data, IUnitInfo toUnit, string structure)
        {
            IData result;
            if (Equals(data.Unit, toUnit))
            {
                result = data;
            }
            else if (!DataValueTools.IsValid(data))
            {
                result = null;
            }
            else if (!data.Unit.CanConvertTo(toUnit))
            {
                result = null;
            }
            else
            {
                double? value = data.Unit.ConvertTo(data.OwnValue, toUnit, structure);
                bool isUnitConversionConsistent = ToolboxGeneralDataTools.IsUnitConversionConsistent(data.Unit, toUnit, structure);
                // Rising conversion: each end maps to itself and keeps its own qualifier.
                if (isUnitConversionConsistent)
                {
                    double? num = data.Unit.ConvertTo(data.MinValue, toUnit, structure);
                    double? num2 = data.Unit.ConvertTo(data.MaxValue, toUnit, structure);
                    result = new ToolboxData(value, data.Qualifier, toUnit, num, data.MinQualifier, num2, data.MaxQualifier);
                }
                else
                {
                    // Falling conversion: the converted old maximum becomes the new minimum and
                    // the old minimum becomes the new maximum. Each carries its own reversed
                    // qualifier, and the main qualifier is reversed too. For example, a range 2..4
                    // under x -> 1/x becomes 0.25..0.5.
                    DataQualifier reversedDataQualifier = data.Qualifier.GetReversedDataQualifier();
                    DataQualifier reversedDataQualifier2 = data.MaxQualifier.GetReversedDataQualifier();
                    DataQualifier reversedDataQualifier3 = data.MinQualifier.GetReversedDataQualifier();
                    double? num3 = data.Unit.ConvertTo(data.MaxValue, toUnit, structure);
                    double? num4 = data.Unit.ConvertTo(data.MinValue, toUnit, structure);
                    result = new ToolboxData(value, reversedDataQualifier, toUnit, num3, reversedDataQualifier2, num4, reversedDataQualifier3);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the value of data expressed in toUnit and passes its qualifier out. The
        /// qualifier stays None whenever null is returned before a converted item is obtained.
        /// </summary>
        public static double? ConvertContinuousDataToValue(IScalarData data, IUnitInfo toUnit, string structure, out DataQualifier qualifier)
        {
            qualifier = DataQualifier.None;
            if (data == null || toUnit == null)
            {
                return null;
            }
            IScalarData scalarData;
            // Conversion is skipped when both unit strings are empty, or when the family name and
            // the unit string already match. In either case data is used directly.
            if ((data.Unit.Unit != "" || toUnit.Unit != "") && (data.Unit.Family.Name != toUnit.Family.Name || data.Unit.Unit != toUnit.Unit))
            {
                try
                {
                    scalarData = data.ConvertScalar(toUnit, structure);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            else
            {
                scalarData = data;
            }
            if (scalarData == null)
            {
                return null;
            }
            qualifier = scalarData.Qualifier;
            // For a categorical result, the number returned is the label's index in the reversed
            // unit list, not the stored value.
            if (ToolboxGeneralDataTools.IsCategoricalData(scalarData.Unit))
            {
                int? categoricalUnitIndex = ToolboxGeneralDataTools.GetCategoricalUnitIndex(scalarData.Unit);
                return !categoricalUnitIndex.HasValue ? null : new double?((double)categoricalUnitIndex.GetValueOrDefault());
            }
            return scalarData.Value;
        }
        /// <summary>
        /// Returns null when no value could be derived. Otherwise returns a new ScalarData with the
        /// derived value, its qualifier and toUnit.
        /// </summary>
        public static IScalarData ConvertContinuousDataToNewScalarData(IScalarData data, IUnitInfo toUnit, string structure)
        {
            double? value = ToolboxGeneralDataTools.ConvertContinuousDataToValue(data, toUnit, structure, out var qualifier);
            return value.HasValue ? new ScalarData(value, qualifier, toUnit): null;
        }

        /// <summary>
        /// Returns the index of the unit's label within its family's units listed in reverse. With
        /// family units A, B, C the list is C, B, A, so B gives 1 and A gives 2. A null unit, or a
        /// label not in the family, gives null. A family with no units throws.
        /// </summary>
        public static int? GetCategoricalUnitIndex(IUnitInfo unit)
        {
            if (unit != null)
            {
                // The reversed order is shared with ConvertCategoricalDataToNewScalarData and
                // AggregateCategoricalDataManyValues, which map an index back through the same
                // reversal. Changing the order here alone breaks that round trip.
                List<string> list = (from x in ((unit.Family as IQualitativeFamily).Units).Reverse()
                                     select x.Unit).ToList();
                if (list.Count == 0)
                {
                    throw new Exception("DataTools.cs : Cannot assign a category value if no labels are present.");
                }
                int num = (from l in list
                           select l).ToList().FindIndex((string l) => l == unit.Unit);
                if (num < 0)
                {
                    return null;
                }

                return new int?(num);
            }
            return null;
        }

        /// <summary>
        /// Maps data to a category index in toFamily. When the family names match, the data's own
        /// unit is used. Otherwise the unit's ConvertTo overload picks the target unit and reports
        /// success. Null data, a failed conversion or no resulting unit gives null.
        /// </summary>
        public static int? ConvertCategoricalDataToUnit(IScalarData data, IQualitativeFamily toFamily, string structure)
        {
            int? result;
            if (data == null)
            {
                result = null;
            }
            else
            {
                bool flag;
                IUnitInfo unitInfo;
                if (data.Unit.Family.Name == toFamily.Name)
                {
                    unitInfo = data.Unit;
                    flag = true;
                }
                else
                {
                    flag = data.Unit.ConvertTo(data.Value, toFamily, out unitInfo, structure);
                }
                if (flag && unitInfo != null)
                {
                    result = ToolboxGeneralDataTools.GetCategoricalUnitIndex(unitInfo);
                }
                else
                {
                    result = null;
                }
            }
            return result;
        }
        /// <summary>
        /// Entries that convert to null, or to no value, are dropped. The result can therefore be
        /// shorter than the input, and its positions do not line up with it.
        /// </summary>
        public static List<double> ConvertDataToValues(IEnumerable<IScalarData> data, IUnitInfo toUnit, string structure)
        {
            List<double> list = new List<double>();
            foreach (IScalarData scalarData in data)
            {
                IScalarData scalarData2 = ToolboxGeneralDataTools.ConvertDataToScalarData(scalarData, toUnit, structure);
                if (scalarData2 != null && scalarData2.Value.HasValue)
                {
                    list.Add(scalarData2.Value.Value);
                }
            }
            return list;
        }

        /// <summary>
        /// The target unit decides the path. A qualitative target family means categorical
        /// conversion. Anything else, including a null toUnit, goes the continuous way.
        /// </summary>
        public static IScalarData ConvertDataToScalarData(IScalarData data, IUnitInfo toUnit, string structure)
        {
            if (!ToolboxGeneralDataTools.IsCategoricalData(toUnit))
            {
                return ToolboxGeneralDataTools.ConvertContinuousDataToNewScalarData(data, toUnit, structure);
            }

            return ToolboxGeneralDataTools.ConvertCategoricalDataToNewScalarData(data, toUnit.Family as IQualitativeFamily, structure);
        }

        /// <summary>
        /// The index is mapped back through the same reversed unit list to find the label unit. The
        /// index itself becomes the numeric value, and no qualifier is carried over.
        /// </summary>
        public static IScalarData ConvertCategoricalDataToNewScalarData(IScalarData data, IQualitativeFamily toFamily, string structure)
        {
            int? num = ToolboxGeneralDataTools.ConvertCategoricalDataToUnit(data, toFamily, structure);
            if (!num.HasValue)
            {
                return null;
            }

            IUnitInfo unit = toFamily.Units.Reverse().ToList()[num.Value];
            int? num2 = num;
            double? num3 = ((!num2.HasValue) ? new double?() : new double?((double)num2.GetValueOrDefault()));
            return new ScalarData(num3, unit);
        }
        /// <summary>
        /// Passing true for unitsReverseOrder matches the indexes produced by
        /// GetCategoricalUnitIndex. An index outside the list throws from the List indexer.
        /// </summary>
        public static IUnitInfo GetCategoricalUnitByIndex(int unitValue, IQualitativeFamily unitFamily, bool unitsReverseOrder)
        {
            List<IUnitInfo> list = new List<IUnitInfo>();
            if (unitsReverseOrder)
            {
                list.AddRange(unitFamily.Units.Reverse());
            }
            else
            {
                list.AddRange(unitFamily.Units);
            }
            return list[unitValue];
        }
        /// <summary>
        /// Two missing values are equal, and a missing value never equals a present one. Present
        /// values also need equal qualifiers and must lie within a relative tolerance of 1e-5 of
        /// valueA. For valueA 100 the tolerance is 0.001, so 100.0009 matches and 100.002 does not.
        /// The tolerance scales with valueA only, so with valueA 0 only an exact 0 matches, and
        /// swapping the arguments can change the answer.
        /// </summary>
        public static bool CompareQualifedNumber(DataQualifier qualiferA, double? valueA, DataQualifier qualifierB, double? valueB)
        {
            bool result;
            if (valueA == null)
            {
                result = (valueB == null);
            }
            else if (valueB == null)
            {
                result = false;
            }
            else if (!qualiferA.EqualQualifiers(qualifierB))
            {
                result = false;
            }
            else
            {
                double num = Math.Abs(valueA.Value * 1E-05);
                result = (Math.Abs(valueA.Value - valueB.Value) <= num);
            }
            return result;
        }
        /// <summary>
        /// Converts dataB into dataA's unit, with smiles passed on as the conversion structure,
        /// before comparing value and qualifier. A null conversion result gives false, while an
        /// invalid plain scalar makes ConvertScalar throw.
        /// </summary>
        public static bool EqualScalar(this IScalarData dataA, IScalarData dataB, string smiles)
        {
            IScalarData scalarData = ConvertScalar(dataB, dataA.Unit, smiles);
            if (scalarData == null)
            {
                return false;
            }

            if (!ToolboxGeneralDataTools.CompareQualifedNumber(dataA.Qualifier, dataA.Value, scalarData.Qualifier, scalarData.Value))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Both sides must be valid. dataB is converted into dataA's unit, and then the value,
        /// minimum and maximum are each compared with their qualifiers. A bound present on one side
        /// only therefore makes the two unequal.
        /// </summary>
        public static bool EqualData(this IData dataA, IData dataB, string smiles)
        {
            if (!DataValueTools.IsValid(dataA) || !DataValueTools.IsValid(dataB))
            {
                return false;
            }

            IData data = ConvertData(dataB, dataA.Unit, smiles);
            if (data == null || !DataValueTools.IsValid(data))
            {
                return false;
            }

            if (!ToolboxGeneralDataTools.CompareQualifedNumber(dataA.Qualifier, dataA.Value, data.Qualifier, data.Value))
            {
                return false;
            }

            if (!ToolboxGeneralDataTools.CompareQualifedNumber(dataA.MinQualifier, dataA.MinValue, data.MinQualifier, data.MinValue))
            {
                return false;
            }

            if (!ToolboxGeneralDataTools.CompareQualifedNumber(dataA.MaxQualifier, dataA.MaxValue, data.MaxQualifier, data.MaxValue))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Returns the lowest known bound, falling back to the own value and then to the maximum.
        /// Gives NaN and false when all three are missing.
        /// </summary>
        public static bool GetMinValue(this IData data, out double minValue)
        {
            if (data.MinValue != null)
            {
                minValue = data.MinValue.Value;
                return true;
            }
            if (data.OwnValue != null)
            {
                minValue = data.OwnValue.Value;
                return true;
            }
            if (data.MaxValue != null)
            {
                minValue = data.MaxValue.Value;
                return true;
            }
            minValue = double.NaN;
            return false;
        }
        /// <summary>
        /// Mirror of GetMinValue: tries the maximum first, then the own value, then the minimum.
        /// </summary>
        public static bool GetMaxValue(this IData data, out double maxValue)
        {
            if (data.MaxValue != null)
            {
                maxValue = data.MaxValue.Value;
                return true;
            }
            if (data.OwnValue != null)
            {
                maxValue = data.OwnValue.Value;
                return true;
            }
            if (data.MinValue != null)
            {
                maxValue = data.MinValue.Value;
                return true;
            }
            maxValue = double.NaN;
            return false;
        }
        /// <summary>
        /// Three-way comparison in dataA's unit. An invalid dataA sorts before a valid dataB (-1)
        /// and equals an invalid one (0). A valid dataA compared with an invalid dataB also gives
        /// 0.
        /// </summary>
        public static int CompareData(this IData dataA, IData dataB, string smiles)
        {
            if (!DataValueTools.IsValid(dataA))
            {
                if (DataValueTools.IsValid(dataB))
                {
                    return -1;
                }

                return 0;
            }
            else
            {
                if (!DataValueTools.IsValid(dataB))
                {
                    return 0;
                }

                // When dataB cannot be expressed in dataA's unit, the order falls back to
                // comparing the two family names case-insensitively.
                IData data = ConvertData(dataB, dataA.Unit, smiles);
                if (data == null || !DataValueTools.IsValid(data))
                {
                    return string.Compare(dataA.Unit.Family.Name, dataB.Unit.Family.Name, StringComparison.InvariantCultureIgnoreCase);
                }

                double? value = dataA.Value;
                double? value2 = data.Value;
                int result;
                // A missing value sorts after a present one. Null against 5 gives 1, 5 against
                // null gives -1, and two nulls give 0.
                if (value == null)
                {
                    result = ((value2 != null) ? 1 : 0);
                }
                else if (value2 == null)
                {
                    result = -1;
                }
                else
                {
                    result = value.Value.CompareTo(value2.Value);
                }
                return result;
            }
        }
        /// <summary>
        /// For a qualitative family, the data has a value when its unit label belongs to the
        /// family. For any other family, a numeric value must be present.
        /// </summary>
        public static bool DataHasValue(IScalarData data)
        {
            IQualitativeFamily qualitativeFamily = data.Unit.Family as IQualitativeFamily;
            return qualitativeFamily != null ? data.Unit != null && qualitativeFamily.ContainsUnit(data.Unit.Unit) : data.Value.HasValue;
        }

        /// <summary>
        /// True when dataB, converted into dataA's unit, lies inside dataA's range. Invalid input
        /// or a failed conversion gives false. When dataA has no bounds at all, the result comes
        /// from EqualData instead.
        /// </summary>
        public static bool RangeContains(this IData dataA, IData dataB, string smiles)
        {
            if (!DataValueTools.IsValid(dataA) || !DataValueTools.IsValid(dataB))
            {
                return false;
            }

            IData data = ConvertData(dataB, dataA.Unit, smiles);
            bool result;
            double value;
            double value2;
            if (data == null)
            {
                result = false;
            }
            else if (dataA.MinValue == null && dataA.MaxValue == null)
            {
                result = EqualData(dataA, data, smiles);
            }
            else if (!dataA.GetMinValue(out value) || !dataA.GetMaxValue(out value2))
            {
                result = false;
            }
            else
            {
                // dataB's value, minimum and maximum must each lie inside the inclusive range
                // where present, and missing parts are not checked. For example, the range 2..10
                // contains value 5 with bounds 3..8, but not value 5 with bounds 3..12.
                double? value3 = data.Value;
                double? num = value3;
                double num2 = value;
                if (((num.GetValueOrDefault() < num2) && num != null)
                    || ((value3 != null) && (value2 < value3.Value)))
                {
                    result = false;
                }
                else if (data.MinValue != null && data.MinValue.Value < value)
                {
                    result = false;
                }
                else if (data.MaxValue != null && data.MaxValue.Value > value2)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// The unit's value type is first passed through UnitInfoTools.ConvertToKnownValueType, and
        /// then the type rules below decide.
        /// </summary>
        public static bool CanAggregateData(IUnitInfo unit, DataAggregationType aggregationType)
        {
            return ToolboxGeneralDataTools.CanAggregateData(UnitInfoTools.ConvertToKnownValueType(unit.ValueType), aggregationType);
        }
        /// <summary>
        /// The rules use ranges of the enum, so they follow DataAggregationType's declaration
        /// order. Continuous data allows every type from None to HighestMode. Discrete data refuses
        /// the types declared between Maximal and Median. Qualitative data allows only None and
        /// Mode, and any other value type allows nothing.
        /// </summary>
        public static bool CanAggregateData(DataValueType dataType, DataAggregationType aggregationType)
        {
            bool result = false;
            switch (dataType)
            {
                case DataValueType.ContinousData:
                    {
                        DataAggregationType dataAggregationType = aggregationType;
                        if (dataAggregationType >= DataAggregationType.None && dataAggregationType <= DataAggregationType.HighestMode)
                        {
                            result = true;
                        }
                    }
                    break;
                case DataValueType.DiscreteData:
                    {
                        DataAggregationType dataAggregationType = aggregationType;
                        if ((dataAggregationType >= DataAggregationType.None && dataAggregationType <= DataAggregationType.Maximal)
                            || (dataAggregationType >= DataAggregationType.Median && dataAggregationType <= DataAggregationType.HighestMode))
                        {
                            result = true;
                        }
                    }
                    break;
                case DataValueType.QualitativeData:
                    if (aggregationType == DataAggregationType.None || aggregationType == DataAggregationType.Mode)
                    {
                        result = true;
                    }
                    break;
            }
            return result;
        }
        /// <summary>
        /// The first entry's unit picks the path for all entries, so an empty list throws on
        /// indexing. The categorical path gets an empty structure string instead of smiles.
        /// </summary>
        public static IScalarData AggregateData(IReadOnlyList<IScalarData> entryData, DataAggregationType aggregationType, string smiles)
        {
            if (IsContinuousData(entryData[0].Unit))
            {
                return ToolboxGeneralDataTools.AggregateContinuousData(entryData, entryData[0].Unit, aggregationType, smiles);
            }

            return ToolboxGeneralDataTools.AggregateCategoricalData(entryData, entryData[0].Unit.Family as IQualitativeFamily, aggregationType, "");
        }
        /// <summary>
        /// Returns the single entry itself when it already has the target unit, or a converted copy
        /// when it has another unit. Returns the aggregate of all entries when there are several
        /// and CanAggregateData allows the type. Otherwise returns null.
        /// </summary>
        public static IScalarData AggregateContinuousData(IReadOnlyList<IScalarData> entryData, IUnitInfo unit, DataAggregationType aggregationType, string smiles)
        {
            switch (ToolboxGeneralDataTools.DecideContinuousDataProcessing(aggregationType, entryData, unit))
            {
                case DataProcess.TakeFirst:
                    return entryData[0];

                case DataProcess.TakeFirstConverted:
                    return ConvertContinuousDataToNewScalarData(entryData[0], unit, smiles);

                case DataProcess.AggregateAll:
                    return ToolboxGeneralDataTools.AggregateContinuousDataManyValues(unit, entryData, aggregationType, smiles);
            }
            return null;
        }
        /// <summary>
        /// Works like AggregateContinuousData, but a single entry only needs the same family name
        /// to be returned unchanged.
        /// </summary>
        public static IScalarData AggregateCategoricalData(IReadOnlyList<IScalarData> entryData, IQualitativeFamily unitFamily, DataAggregationType aggregationType, string smiles = "")
        {
            switch (ToolboxGeneralDataTools.DecideCategoricalDataProcessing(aggregationType, entryData, unitFamily))
            {
                case DataProcess.TakeFirst:
                    return entryData[0];

                case DataProcess.TakeFirstConverted:
                    return ConvertCategoricalDataToNewScalarData(entryData[0], unitFamily, smiles);

                case DataProcess.AggregateAll:
                    return ToolboxGeneralDataTools.AggregateCategoricalDataManyValues(unitFamily, entryData, aggregationType, smiles);
            }
            return null;
        }

        /// <summary>
        /// This exception is private, so callers outside this class can only catch it as Exception.
        /// </summary>
        [Serializable]
        private class DataToolsAggregationException : Exception
        {
            public DataToolsAggregationException(string message) : base(message) { }
        }

        /// <summary>
        /// Each entry becomes its category index in the reversed list, or null when it cannot be
        /// mapped, and AggregateValues skips the nulls. The aggregated number is cast to int to
        /// pick the label unit, so 1.5 picks index 1. That number is also kept as the returned
        /// value.
        /// </summary>
        private static IScalarData AggregateCategoricalDataManyValues(IQualitativeFamily toFamily, IReadOnlyList<IScalarData> entryData, DataAggregationType aggregationType, string structure = "")
        {
            List<double?> entryData2 = new List<double?>();
            foreach (IScalarData item in entryData)
            {
                int? x = ConvertCategoricalDataToUnit(item, toFamily, structure);
                entryData2.Add(((!x.HasValue) ? null : new double?((double)x.GetValueOrDefault())));
            }
            double? value = ToolboxGeneralDataTools.AggregateValues(entryData2, aggregationType, true, null);
            if (!value.HasValue)
            {
                return null;
            }
            IUnitInfo unit = toFamily.Units.Reverse().ToList()[(int)value.Value];
            return new ScalarData(value, unit);
        }
        /// <summary>
        /// Values are converted into toUnit and their qualifiers are dropped. Entries that fail
        /// conversion stay as nulls, which AggregateValues ignores. The result is wrapped in a
        /// ScalarData even when the aggregate is null.
        /// </summary>
        private static IScalarData AggregateContinuousDataManyValues(IUnitInfo toUnit, IEnumerable<IScalarData> entryData, DataAggregationType aggregationType, string structure)
        {
            List<double?> entryData2 = new List<double?>();
            foreach (IScalarData item in entryData)
            {
                DataQualifier dataQualifier;
                entryData2.Add(ToolboxGeneralDataTools.ConvertContinuousDataToValue(item, toUnit, structure, out dataQualifier));
            }
            double? value = ToolboxGeneralDataTools.AggregateValues(entryData2, aggregationType, true, null);
            return new ScalarData(value, toUnit);
        }



        /// <summary>
        /// Computes a mean and an interval around it at confidence confLevel. Only ArithmeticMean
        /// and GeometricMean fill anything, and any other type leaves all three outputs null. min
        /// and max also stay null when fewer than two values remain.
        /// </summary>
        public static void AggregateValues(out double? mean, out double? min, out double? max, double confLevel, List<double?> entryData, DataAggregationType aggregationType, List<double?> relativeWeights = null)
        {
            mean = null;
            min = null;
            max = null;
            if (aggregationType != DataAggregationType.ArithmeticMean && aggregationType != DataAggregationType.GeometricMean)
            {
                return;
            }
            List<double> list = new List<double>();
            List<double> list2 = new List<double>();
            // Entries with a null value, or with a null weight when weights are given, are
            // dropped. relativeWeights is indexed in step with entryData, and its length is not
            // checked in this overload.
            for (int i = 0; i < entryData.Count; i++)
            {
                if (entryData[i] != null)
                {
                    if (relativeWeights != null && relativeWeights[i] == null)
                    {
                        continue;
                    }
                    if (aggregationType == DataAggregationType.GeometricMean)
                    {
                        // algorithm for geometric mean:
                        // 1) log transform of values
                        // 2) get algebraic mean of values
                        // 3) convert algebraic mean deviation from CL to geometric mean deviation from CL using exponential transform
                        // 4) algebraic algorithm (1) and (2) calculating confidence intervals
                        // 5) geometric transform of mean and CL intervals
                        list.Add(Math.Log(entryData[i].Value));
                    }
                    else
                    {
                        list.Add(entryData[i].Value);
                    }
                    if (relativeWeights != null)
                    {
                        list2.Add(relativeWeights[i].Value);
                    }
                }
            }
            if (list.Count == 0)
            {
                return;
            }
            // Without weights, every value gets weight 1.
            if (relativeWeights == null)
            {
                for (int j = 0; j < list.Count; j++)
                {
                    list2.Add(1.0);
                }
            }
            else
            {
                // normalization
                double num = list2.Sum() / list.Count<double>();
                // Weights are divided by their mean so that they sum to the value count. For
                // example, weights 1 and 3 become 0.5 and 1.5.
                for (int k = 0; k < list2.Count; k++)
                {
                    list2[k] = list2[k] / num;
                }
            }
            // Each value is scaled by its weight. Because the weights sum to the count, the plain
            // average of the scaled values equals the weighted mean.
            for (int l = 0; l < list.Count; l++)
            {
                list[l] = list[l] * list2[l];
            }
            if (list.Count == 1)
            {
                mean = new double?(list[0]);
            }
            else
            {
                mean = new double?(list.Average());
                // num2 is the sum of the weights, which equals the value count in both branches.
                // The deviation therefore divides by n - 1, and the t quantile uses n - 1 degrees
                // of freedom.
                double num2 = list2.Sum();
                double num3 = 0.0;
                for (int m = 0; m < list.Count; m++)
                {
                    num3 += Math.Pow(list[m] - mean.Value, 2.0);
                }
                num3 = Math.Sqrt(num3 / (num2 - 1.0));
                // confLevel is a fraction, so 0.95 asks for the 0.975 point. The half-width is
                // t·s·sqrt(1 + 1/n). For example, values 2, 4, 6 give mean 4, s = sqrt(8/2) = 2
                // and a half-width of t·2·1.1547.
                double num4 = Statistic.CumulativeDistribution_T_Inverse((1.0 + confLevel) / 2.0, (int)num2 - 1);
                num3 = num4 * num3 * Math.Sqrt(1.0 + 1.0 / num2);
                min = ((mean == null) ? null : new double?(mean.GetValueOrDefault() - num3));
                max = ((mean == null) ? null : new double?(mean.GetValueOrDefault() + num3));
            }
            // For the geometric mean, the log-scale mean and bounds are exponentiated. The
            // interval is therefore symmetric only in log space.
            if (aggregationType == DataAggregationType.GeometricMean)
            {
                mean = new double?(Math.Exp(mean.Value));
                if (min.HasValue)
                {
                    min = new double?(Math.Exp(min.Value));
                }
                if (max.HasValue)
                {
                    max = new double?(Math.Exp(max.Value));
                }
            }
        }

        /// <summary>
        /// Reduces entryData to one number using the chosen aggregation. Null entries, and with
        /// weights any pair with a null weight, are dropped first. The weights must match entryData
        /// in length, or ArgumentException is thrown.
        /// </summary>
        public static double? AggregateValues(List<double?> entryData, DataAggregationType aggregationType, bool canTakeAverage, List<double?> relativeWeights = null)
        {
            if (relativeWeights != null && relativeWeights.Count != entryData.Count)
            {
                throw new ArgumentException();
            }

            // This comparer, built with 1e-12, both orders and groups the values for the median
            // and mode cases below.
            DoubleEqualityComparer equalityComparer = new DoubleEqualityComparer(1e-12);
            List<double> list = new List<double>();
            List<double> filteredRelativeWeights = null;
            if (relativeWeights == null)
            {
                list = (from d in entryData
                            where d != null
                            select d.Value).ToList<double>();
            }
            else
            {
                filteredRelativeWeights = new List<double>();
                for (int i = 0; i < entryData.Count; i++)
                {
                    if (entryData[i] != null && relativeWeights[i] != null)
                    {
                        list.Add(entryData[i].Value);
                        filteredRelativeWeights.Add(relativeWeights[i].Value);
                    }
                }
            }
            double? result;
            if (list.Count == 0)
            {
                result = null;
            }
            else if (list.All((double d) => object.Equals(d, entryData[0])))
            {
                result = entryData[0];
            }
            else
            {
                switch (aggregationType)
                {
                    // Minimal and Maximal ignore the weights.
                    case DataAggregationType.Minimal:
                        result = new double?(list.Min());
                        break;

                    case DataAggregationType.Maximal:
                        result = new double?(list.Max());
                        break;

                    // The weighted mean is Σw·x / Σw. For example, values 2 and 8 with weights 1
                    // and 3 give 26/4 = 6.5.
                    case DataAggregationType.ArithmeticMean:
                        if (relativeWeights == null)
                        {
                            result = new double?(list.Average((double d) => d));
                        }
                        else
                        {
                            double num = 0.0;
                            for (int j = 0; j < list.Count; j++)
                            {
                                num += filteredRelativeWeights[j] * list[j];
                            }
                            result = new double?(num / filteredRelativeWeights.Sum((double d) => d));
                        }
                        break;

                    // The geometric mean is the n-th root of the product. With weights it is the
                    // product of x^w, rooted by Σw. For example, 2 and 8 give 4, and with weights
                    // 1 and 3 they give 1024^(1/4), about 5.66.
                    case DataAggregationType.GeometricMean:
                        {
                            double num2 = 1.0;
                            if (relativeWeights == null)
                            {
                                foreach (double num3 in list)
                                {
                                    num2 *= num3;
                                }
                                result = new double?(Math.Pow(num2, 1.0 / list.Count));
                            }
                            else
                            {
                                for (int k = 0; k < list.Count; k++)
                                {
                                    num2 *= Math.Pow(list[k], filteredRelativeWeights[k]);
                                }
                                result = new double?(Math.Pow(num2, 1.0 / filteredRelativeWeights.Sum((double d) => d)));
                            }
                            break;
                        }
                    case DataAggregationType.Median:
                    case DataAggregationType.LowerMedian:
                    case DataAggregationType.HigherMedian:
                        // Unweighted: the values are sorted, and an odd count takes the middle
                        // value for all three types. With an even count, Median averages the two
                        // middle values and throws when canTakeAverage is false. LowerMedian takes
                        // the lower middle value and HigherMedian the upper one, so 1, 3, 5, 7
                        // give 4, 3 and 5.
                        if (relativeWeights == null)
                        {
                            List<double> list2 = list.OrderBy((double d) => d, equalityComparer).ToList<double>();
                            if (list2.Count % 2 == 0)
                            {
                                if (aggregationType == DataAggregationType.Median)
                                {
                                    if (!canTakeAverage)
                                    {
                                        throw new ToolboxCalculationException("Cannot take median!");
                                    }
                                    result = new double?((list2[list2.Count / 2 - 1] + list2[list2.Count / 2]) / 2.0);
                                    break;
                                }
                                if (aggregationType == DataAggregationType.LowerMedian)
                                {
                                    result = new double?(list2[list2.Count / 2 - 1]);
                                    break;
                                }
                                if (aggregationType == DataAggregationType.HigherMedian)
                                {
                                    result = new double?(list2[list2.Count / 2]);
                                    break;
                                }
                            }
                            result = new double?(list2[list2.Count / 2]);
                            break;
                        }
                        else
                        {
                            // Weighted: the values are sorted together with their original
                            // indexes, so each keeps its weight, and a running weight sum is
                            // stored for each position.
                            var l1 = new List<Tuple<double, int>>();
                            for (int i = 0; i < list.Count; i++)
                            {
                                l1.Add(new Tuple<double, int>(list[i], i));
                            }
                            var l2 = l1.OrderBy((Tuple<double, int> vi) => vi.Item1, equalityComparer).ToList();
                            var l3 = new List<Tuple<double, int, double>>();
                            double sumRW = 0;
                            for (int i = 0; i < l2.Count; ++i)
                            {
                                sumRW += filteredRelativeWeights[l2[i].Item2];
                                l3.Add(new Tuple<double, int, double>(l2[i].Item1, l2[i].Item2, sumRW));
                            }
                            var halfSumRW = sumRW / 2;
                            bool found = false;
                            result = null;
                            // The first position whose running sum exceeds half the total gives
                            // the median. When half the total equals a running sum, that value and
                            // the next one are averaged by weight, for all three median types. For
                            // example, values 1, 2, 3 with weights 1, 1, 2 have sums 1, 2, 4; half
                            // the total is 2, which hits position 1, giving (2·1 + 3·2)/3, about
                            // 2.67.
                            for (int i = 0; i < l3.Count;++i)
                            {
                                var r = equalityComparer.Compare(halfSumRW, l3[i].Item3);
                                if (r < 0)
                                {
                                    result = new double?(l3[i].Item1);
                                    found = true;
                                    break;
                                }
                                else if (r==0)
                                {
                                    if (!canTakeAverage)
                                        throw new Exceptions.ToolboxCalculationException("Cannot take average!");
                                    double w1 = filteredRelativeWeights[l3[i].Item2];
                                    double w2 = filteredRelativeWeights[l3[i+1].Item2];
                                    result = (l3[i].Item1 * w1 + l3[i + 1].Item1 * w2) / (w1 + w2);
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                throw new Exceptions.ToolboxCalculationException(@"Cannot calculate: ""Higher median""");
                            }
                            break;
                        }
                    case DataAggregationType.Mode:
                    case DataAggregationType.LowestMode:
                    case DataAggregationType.HighestMode:
                        // Unweighted: groups are ordered by size. When several groups share the
                        // top size, Mode throws, while LowestMode and HighestMode take the
                        // smallest or largest value among those groups. For example, 1, 1, 2, 2, 3
                        // gives 1 or 2. A single largest group yields its first value.
                        if (relativeWeights == null)
                        {
                            List<IGrouping<double, double>> list3 = (from gr in list.GroupBy((double v) => v, equalityComparer)
                                                                        orderby gr.Count<double>() descending
                                                                        select gr).ToList<IGrouping<double, double>>();
                            int maxCount = list3.First<IGrouping<double, double>>().Count<double>();
                            List<IGrouping<double, double>> list4 = (from gr in list3
                                                                        where gr.Count<double>() == maxCount
                                                                        select gr).ToList<IGrouping<double, double>>();
                            if (list4.Count > 1)
                            {
                                if (aggregationType == DataAggregationType.Mode)
                                {
                                    throw new ToolboxCalculationException(string.Format(@"""Mode"" selected, but {0} groups with {1} values found!", list4.Count, maxCount));
                                }
                                List<double> list5 = list4.SelectMany((IGrouping<double, double> gr) => gr)
                                                        .OrderBy((double d) => d, equalityComparer)
                                                        .ToList<double>();
                                if (aggregationType == DataAggregationType.LowestMode)
                                {
                                    result = new double?(list5.First());
                                    break;
                                }
                                if (aggregationType == DataAggregationType.HighestMode)
                                {
                                    result = new double?(list5.Last<double>());
                                    break;
                                }
                            }
                            result = new double?(list4.First<IGrouping<double, double>>().First<double>());
                        }
                        else
                        {
                            // Weighted: groups are ranked by the sum of their members' weights,
                            // and ties with the top sum are found with MathBase.EqualValues.
                            // LowestMode and HighestMode then choose by group key. For example,
                            // values 1, 2, 2 with weights 3, 1, 1 give group 1 a weight of 3,
                            // which beats group 2's weight of 2.
                            var l1 = list.Select((double t, int i) => new Tuple<double, int>(t, i)).ToList();
                            var l2 = l1.GroupBy((Tuple<double, int> vi) => vi.Item1, equalityComparer)
                                        .OrderByDescending((IGrouping<double, Tuple<double, int>> gr) => gr.Sum((Tuple<double, int> vi) => filteredRelativeWeights[vi.Item2]), equalityComparer)
                                        .ToList();
                            var maxSummedWeight = l2.First().Sum((Tuple<double, int> vi) => filteredRelativeWeights[vi.Item2]);
                            var l3 = (from gr in l2
                                        where RENDALOR.Math.Base.MathBase.EqualValues(gr.Sum((Tuple<double, int> vi) => filteredRelativeWeights[vi.Item2]), maxSummedWeight)
                                        select gr).ToList();
                            if (l3.Count > 1)
                            {
                                if (aggregationType == DataAggregationType.Mode)
                                {
                                    throw new ToolboxCalculationException(string.Format(@"""Mode"" selected, but {0} groups with weight {1} found!", l3.Count, maxSummedWeight));
                                }
                                var l4 = l3.Select((IGrouping<double, Tuple<double, int>> gr) => gr.Key).OrderBy((double v) => v, equalityComparer);
                                if (aggregationType == DataAggregationType.LowestMode)
                                {
                                    result = new double?(l4.First());
                                    break;
                                }
                                if (aggregationType == DataAggregationType.HighestMode)
                                {
                                    result = new double?(l4.Last());
                                    break;
                                }
                            }
                            result = new double?(l3.First().First<Tuple<double, int>>().Item1);
                        }
                        break;

                    // Any other type, None included, throws here, but only when the kept values
                    // differ, since equal values were already returned above.
                    default:
                        throw new ToolboxCalculationException(string.Format("Unknown data aggregation type: {0}", aggregationType));
                }
            }
            return result;
        }
        /// <summary>
        /// Result of the Decide methods. Null makes the aggregate methods return null.
        /// </summary>
        private enum DataProcess
        {
            Null,
            TakeFirst,
            TakeFirstConverted,
            AggregateAll
        }
        /// <summary>
        /// A single entry with a unit and a value is returned as it is when its family name and
        /// unit string match recalcUnit, and converted otherwise. A single entry lacking a unit or
        /// a value gives Null. For any other count, zero included, the None type throws, and
        /// otherwise CanAggregateData decides.
        /// </summary>
        private static ToolboxGeneralDataTools.DataProcess DecideContinuousDataProcessing(DataAggregationType aggregationType, IReadOnlyList<IScalarData> sourceData, IUnitInfo recalcUnit)
        {
            if (sourceData.Count == 1)
            {
                if (sourceData[0]?.Unit != null && sourceData[0].Value.HasValue)
                {
                    if (sourceData[0].Unit.Family.Name == recalcUnit.Family.Name && sourceData[0].Unit.Unit == recalcUnit.Unit)
                    {
                        return ToolboxGeneralDataTools.DataProcess.TakeFirst;
                    }
                    return ToolboxGeneralDataTools.DataProcess.TakeFirstConverted;
                }
                else
                {
                    return ToolboxGeneralDataTools.DataProcess.Null;
                }
            }
            else
            {
                if (aggregationType == DataAggregationType.None)
                {
                    throw new ToolboxGeneralDataTools.DataToolsAggregationException(string.Format(Resource1.Exception_TooManyDataForChemical, sourceData.Count));
                }
                if (ToolboxGeneralDataTools.CanAggregateData(recalcUnit, aggregationType))
                {
                    return ToolboxGeneralDataTools.DataProcess.AggregateAll;
                }
                return ToolboxGeneralDataTools.DataProcess.Null;
            }
        }

        /// <summary>
        /// Works like DecideContinuousDataProcessing, except that a single entry only needs a unit,
        /// with no value check, and a matching family name alone is enough for TakeFirst. The
        /// allowed aggregations come from the family's UnitType.
        /// </summary>
        private static ToolboxGeneralDataTools.DataProcess DecideCategoricalDataProcessing(DataAggregationType aggregationType, IReadOnlyList<IScalarData> sourceData, IQualitativeFamily recalcFamily)
        {
            if (sourceData.Count == 1)
            {
                if (sourceData[0]?.Unit != null)
                {
                    if (sourceData[0].Unit.Family.Name == recalcFamily.Name)
                    {
                        return ToolboxGeneralDataTools.DataProcess.TakeFirst;
                    }

                    return ToolboxGeneralDataTools.DataProcess.TakeFirstConverted;
                }
                else
                {
                    return ToolboxGeneralDataTools.DataProcess.Null;
                }
            }
            else
            {
                if (aggregationType == DataAggregationType.None)
                {
                    throw new ToolboxGeneralDataTools.DataToolsAggregationException(string.Format(Resource1.Exception_TooManyDataForChemical, sourceData.Count));
                }
                if (ToolboxGeneralDataTools.CanAggregateData(recalcFamily.UnitType, aggregationType))
                {
                    return ToolboxGeneralDataTools.DataProcess.AggregateAll;
                }
                return ToolboxGeneralDataTools.DataProcess.Null;
            }
        }
    }
}
