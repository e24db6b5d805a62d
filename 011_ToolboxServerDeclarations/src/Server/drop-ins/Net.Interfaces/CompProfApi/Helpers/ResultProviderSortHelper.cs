namespace RENDALOR.Toolbox.Server.Declarations.Helpers
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using CS.Declarations.Results;
    using global::Toolbox.General.Data;
    using RENDALOR.UoM.Interfaces;
    using Declarations = CS.Declarations.Declarations;

    using Chemicals = RENDALOR.Toolbox.Interfaces.Chemicals;
    using Results = CS.Declarations.Results;
    using ResultObjects = Server.Declarations.Results.ResultObjects;
    using ResultProviders = Server.Declarations.ResultProviders;
    using ChemList = Server.Declarations.ChemList;
    using DomainObjects = Server.Declarations.DomainObjects;
    using General = global::Toolbox.General;
    using UoM = RENDALOR.UoM.Interfaces;
    using Profiling = Server.Declarations.ResultProviders.Profiling;
    using ProfilingResults = Server.Declarations.Results.Profiling;

    public static class ResultProviderSortHelper
    {
        /// <summary>
        /// Absolute tolerance for CompareDouble: 3.000000005 and 3.0 compare as equal.
        /// </summary>
        private const double Epsilon = 1e-8;

        /// <summary>
        /// Per-criterion tally: Chemicals holds the distinct structures that have data, and Data
        /// counts data points.
        /// </summary>
        private class ChemicalDataStatistic
        {
            public ChemicalDataStatistic ()
            {
                Chemicals = new HashSet<Chemicals.IStructure>();
            }

            public HashSet<Chemicals.IStructure> Chemicals
            { get; private set; }

            public int Data
            { get; set; }
        }

        /// <summary>
        /// Builds one criterion per non-continuous unit family, per continuous unit and per custom
        /// data type found in the provider's results for the list. Each criterion carries its
        /// number of distinct chemicals and its number of data points.
        /// </summary>
        public static List<General.Tools.SortCriteria> GetSortCriteria (this ResultProviders.ResultProvider provider,
                                                                        ChemList.StructureList list,
                                                                        DomainObjects.IDomainTask task)
        {
            var criteria = new List<General.Tools.SortCriteria>();
            var unitFamilies = new Dictionary<UoM.IUnitFamily, ChemicalDataStatistic>();
            var units = new Dictionary<UoM.IUnitInfo, ChemicalDataStatistic>();
            var customDataClasses = new Dictionary<string, ChemicalDataStatistic>();

            // receive results
            var results = new Dictionary<Chemicals.IStructure, List<Results.ToolboxResult>>();
            // Every structure needs an entry before GetResults fills it. Dictionary.Add throws if
            // the list holds the same structure twice.
            foreach (var item in list)
            {
                results.Add(item, new List<Results.ToolboxResult>());
            }
            provider.GetResults(task, list, true, results);

            // convert matrix to list of criterion
            var conv = task.Options.FormatOptions.Conversion as UoM.SmoothConvert.ConversionCollection;
            foreach (var item in results)
            {
                ChemicalDataStatistic usage = null;

                foreach (var result in item.Value)
                {
                    bool customSortingPerformed = false;

                    var customDataTypes = provider.GetCustomSortCriteria(result);
                    if (customDataTypes != null)
                    {
                        foreach (var customDataType in customDataTypes)
                        {
                            // An empty custom type collection leaves this false, so the result
                            // falls back to the scalar path.
                            customSortingPerformed = true;

                            // all custom data types (here those can be dataclass identifiers) should be added to dict
                            if (!customDataClasses.TryGetValue(customDataType, out usage))
                            {
                                usage = new ChemicalDataStatistic();
                                customDataClasses.Add(customDataType, usage);
                            }

                            usage.Data++;
                            usage.Chemicals.Add(item.Key);
                        }
                    }

                    if (!customSortingPerformed)
                    {
                        var data = GetScalarData(result);

                        if (data == null)
                            continue;

                        // Resolving the unit here the same way as FilterDataByFamily does means a
                        // criterion later picks up the same data it was counted from.
                        var unit = data.Unit.PreferredUnitString(conv);

                        if (unit != null)
                        {
                            // add the family and the unit to a seperate list of criterion. We differ between units 
                            // with a continuous scale (i.e mg/L) or not (i.e. "log" or DOP)
                            if (unit.Family.UnitType.IsNotContinuous())
                            {
                                if (!unitFamilies.TryGetValue(unit.Family, out usage))
                                {
                                    usage = new ChemicalDataStatistic();
                                    unitFamilies.Add(unit.Family, usage);
                                }
                            }
                            else
                            {
                                if (!units.TryGetValue(unit, out usage))
                                {
                                    usage = new ChemicalDataStatistic();
                                    units.Add(unit, usage);
                                }
                            }

                            usage.Data++;
                        }
                    }

                    // The HashSet keeps each chemical once per criterion however many results it
                    // has, while Data counts every result.
                    if (usage != null)
                        usage.Chemicals.Add(item.Key);
                }
            }

            // aggregate results
            foreach (var unitFamily in unitFamilies)
                criteria.Add(new General.Tools.SortCriteria(unitFamily.Key, unitFamily.Value.Chemicals.Count, unitFamily.Value.Data));

            foreach (var unit in units)
                criteria.Add(new General.Tools.SortCriteria(unit.Key, unit.Value.Chemicals.Count, unit.Value.Data));

            foreach (var dataClass in customDataClasses)
                criteria.Add(new General.Tools.SortCriteria(dataClass.Key, dataClass.Value.Chemicals.Count, dataClass.Value.Data));

            // order criteria 
            var finalCriteria = criteria.OrderBy(x => x.ToString()).ToList();
            // Ordering by text makes the list independent of dictionary enumeration order.
            return finalCriteria;
        }

        # region IC50 / LC50

        /// <summary>
        /// <para>Compares text of two results returned by the provider.</para>
        /// </summary>
        /// <param name="provider">Provider on which the comparison will be based.</param>
        /// <param name="a">Unit side A.</param>
        /// <param name="b">Unit side B.</param>
        /// <param name="domain">Domain in which the result should be searched.</param>
        /// <returns>
        ///   <para>0 if the values are equal.</para>
        ///   <para>-1 if the value of A results is less than the value for B and this is the ascending mode.</para>
        ///   <para>1 if the value of A results is greater than the value for B and this is the ascending mode.</para>
        /// </returns>
        public static int CompareText(this ResultProviders.ResultProvider provider,
                                      ResultObjects.UnitOfComparison a,
                                      ResultObjects.UnitOfComparison b,
                                      ResultObjects.DomainOfComparison domain)
        {
            var unitA = a;
            var unitB = b;

            // The target chemical is always first in both modes, and is placed before any text is
            // fetched. Two target units compare as 0.
            if (domain.List.TargetChemical == unitA.Structure)
                return domain.List.TargetChemical == unitB.Structure ? 0 : -1;

            if (domain.List.TargetChemical == unitB.Structure)
                return 1;

            string textA = provider.GetCachedText(unitA, domain);
            string textB = provider.GetCachedText(unitB, domain);

            int tmp = StringComparer.InvariantCulture.Compare(textA, textB);
            // Structures without results get empty text and are compared as such.
            return domain.Mode == Declarations.SortType.Ascending ? tmp : -tmp;
        }

        /// <summary>
        /// Compares profiler results.
        /// </summary>
        /// <param name="provider">Provider of results.</param>
        /// <param name="a">Unit side A.</param>
        /// <param name="b">Unit side B.</param>
        /// <param name="domain">Domain of comparison.</param>
        /// <returns>
        /// 0 if the values are equal.
        /// -1 if the value of A results is less than the value for B and this is the ascending mode.
        /// 1 if the value of A results is greater than the value for B and this is the ascending mode.
        /// 1 if the value of A results is no results and B contains some result.
        /// -1 if the value of A results is some results and B contains no result.
        /// </returns>
        public static int CompareProfile(this ResultProviders.ResultProvider provider,
                                         ResultObjects.UnitOfComparison a,
                                         ResultObjects.UnitOfComparison b,
                                         ResultObjects.DomainOfComparison domain)
        {
            // Null or empty category lists go right in both modes.
            var orderedCategoriesA = provider.GetCachedProfilerCategories(a, domain);
            var orderedCategoriesB = provider.GetCachedProfilerCategories(b, domain);

            // shift garbage data to the right
            int cmp;
            if (ShiftGarbageDataToTheRight(orderedCategoriesA, orderedCategoriesB, out cmp))
                return cmp;

            cmp = CompareOrderedStringList(orderedCategoriesA, orderedCategoriesB);

            // convert comparison result to obtain sorting according to the comparison mode
            return domain.Mode == Declarations.SortType.Ascending ? cmp : -cmp;
        }

        /// <summary>
        /// Compares metabolism profiler results.
        /// </summary>
        /// <param name="provider">Provider of results.</param>
        /// <param name="a">Unit side A.</param>
        /// <param name="b">Unit side B.</param>
        /// <param name="domain">Domain of comparison.</param>
        /// <returns>
        /// 0 if the values are equal.
        /// -1 if the value of A results is less than the value for B and this is the ascending mode.
        /// 1 if the value of A results is greater than the value for B and this is the ascending mode.
        /// </returns>
        public static int CompareMetabolism(this Profiling.MetabolismResultProvider provider,
                                            ResultObjects.UnitOfComparison a,
                                            ResultObjects.UnitOfComparison b,
                                            ResultObjects.DomainOfComparison domain)
        {
            var recordA = provider.GetCachedMetabolitesRecord(a, domain);
            var recordB = provider.GetCachedMetabolitesRecord(b, domain);

            bool isRankedA = recordA.Item2;
            bool isRankedB = recordB.Item2;

            if (isRankedA && isRankedB)
            {
                // both results are ready
                int cntA = recordA.Item1;
                int cntB = recordB.Item1;

                // Counts are never negative, so the subtraction cannot overflow. Only the sign
                // matters: counts 7 and 3 give 4, which means A after B in ascending mode.
                int cmp = cntA - cntB;
                return domain.Mode == Declarations.SortType.Ascending ? cmp : -cmp;
            }

            // The ranked side leads in both modes, since the mode is not applied. When neither
            // side is ranked, remarks are compared with the culture-sensitive string CompareTo and
            // are not reversed by the mode either.
            if (isRankedA ^ isRankedB)
            {
                // only one of results is ready; put it in front
                return isRankedB ? 1 : -1;
            }

            // no result is ready; compare remarks
            return recordA.Item3.CompareTo(recordB.Item3);
        }

        /// <summary>
        /// Compares two results considering their CAS number.
        /// </summary>
        /// <param name="provider">Provider of results.</param>
        /// <param name="a">Unit side A.</param>
        /// <param name="b">Unit side B.</param>
        /// <param name="domain">Domain in which the results should be searched.</param>
        /// <returns>
        ///   <para>0 if the values are equal.</para>
        ///   <para>-1 if the value of A results is less than the value for B and this is the ascending mode.</para>
        ///   <para>-1 if the value of A results is greater than the value for B and this is the descending mode.</para>
        ///   <para>1 if the value of A results is no results and B contains some result.</para>
        ///   <para>-1 if the value of A results is some results and B contains no result.</para>
        /// </returns>
        public static int ComapreCAS(this ResultProviders.ResultProvider provider,
                                     ResultObjects.UnitOfComparison a,
                                     ResultObjects.UnitOfComparison b,
                                     ResultObjects.DomainOfComparison domain)
        {
            // A missing result, or one that is not a CasResult, becomes null and goes right.
            var unitA = provider.GetCachedResults(a, domain).FirstOrDefault() as Results.CasResult;
            var unitB = provider.GetCachedResults(b, domain).FirstOrDefault() as Results.CasResult;

            int cmp;
            // garbage data to the right
            if (ShiftGarbageDataToTheRight(unitA, unitB, out cmp))
                return cmp;

            // CAS no. assigned identicaly
            if (unitA.CasNo == unitB.CasNo)
                return 0;

            // standard behavior
            cmp = unitA.CasNo > unitB.CasNo ? 1 : -1;
            // Equal numbers were handled above, so cmp is never 0 here.
            return domain.Mode == Declarations.SortType.Ascending ? cmp : -cmp;
        }

        /// <summary>
        /// Orders by the ids of the type named by the criterion's CustomCriteria. A unit with no
        /// ids, or with no id of that type, goes right in both modes; if neither side has an id of
        /// that type, the result is 0.
        /// </summary>
        public static int CompareChemicalIDs(this ResultProviders.ResultProvider provider,
                                     ResultObjects.UnitOfComparison a,
                                     ResultObjects.UnitOfComparison b,
                                     ResultObjects.DomainOfComparison domain)
        {
            var unitA = provider.GetCachedResults(a, domain).FirstOrDefault() as Results.ChemicalIdsResult;
            var unitB = provider.GetCachedResults(b, domain).FirstOrDefault() as Results.ChemicalIdsResult;

            int cmp;
            // garbage data to the right
            if (ShiftGarbageDataToTheRight(unitA, unitB, out cmp))
                return cmp;

            // null ids to the right
            if (unitA.Ids.IsEmpty || unitB.Ids.IsEmpty)
            {
                // A side without any ids goes right in both modes; two id-less sides are equal.
                if (unitA.Ids.IsEmpty && unitB.Ids.IsEmpty)
                    return 0;

                if (unitA.Ids.IsEmpty)
                    return 1;

                return -1;
            }

            // sort only by the preferred ID type
            var preferredType = domain.SortCriteria.CustomCriteria;

            // The ids are materialized so Any and Max do not rerun the filter. A null id
            // collection gives an empty sequence.
            var intA = unitA.Ids.IntegerIds == null ? Enumerable.Empty<int>() :
                unitA.Ids.IntegerIds.Where(x => x.Name.Equals(preferredType)).Select(x => x.Value).ToList();
            var intB = unitB.Ids.IntegerIds == null ? Enumerable.Empty<int>() :
                unitB.Ids.IntegerIds.Where(x => x.Name.Equals(preferredType)).Select(x => x.Value).ToList();

            var strA = unitA.Ids.StringIds != null ? unitA.Ids.StringIds.Where(x => x.Name.Equals(preferredType)).Select(x => x.Value).ToList() : new List<string>(1);
            var strB = unitB.Ids.StringIds != null ? unitB.Ids.StringIds.Where(x => x.Name.Equals(preferredType)).Select(x => x.Value).ToList() : new List<string>(1);

            // If either side has an integer id of the preferred type, integers decide and string
            // ids are ignored, even when both sides also have string ids.
            bool int_has = intA.Any() || intB.Any();
            bool str_has = strA.Any() || strB.Any();

            // no id of the preferred type on either side
            if (!int_has && !str_has)
                return 0;

            if (int_has)
            {
                // missing preferred id to the right
                if (!intA.Any() || !intB.Any())
                    return intA.Any() ? -1 : 1;

                // Each side is represented by its largest id. Example: A {5, 12} and B {9} compare
                // 12 with 9, so A follows B in ascending mode.
                cmp = intA.Max().CompareTo(intB.Max());
            }
            else
            {
                // missing preferred id to the right
                if (!strA.Any() || !strB.Any())
                    return strA.Any() ? -1 : 1;

                // String ids keep the order the result supplied; they are not sorted first, unlike
                // profiler categories.
                cmp = CompareOrderedStringList(strA, strB);
            }

            return domain.Mode == Declarations.SortType.Ascending ? cmp : -cmp;
        }

        /// <summary>
        /// Compares two result of comparsion derived from QSAR module provider.
        /// </summary>
        /// <param name="provider">Provider of results.</param>
        /// <param name="a">Unit side A.</param>
        /// <param name="b">Unit side B.</param>
        /// <param name="domain">Domain in which the results should be searched.</param>
        /// <returns>
        ///   <para>0 if the values are equal.</para>
        ///   <para>-1 if the value of A results is less than the value for B and this is the ascending mode.</para>
        ///   <para>1 if the value of A results is greater than the value for B and this is the ascending mode.</para>
        ///   <para>1 if the value of A results is no results and B contains some result.</para>
        ///   <para>-1 if the value of A results is some results and B contains no result.</para>
        /// </returns>
        public static int CompareScalarData(this ResultProviders.ResultProvider provider,
                                            ResultObjects.UnitOfComparison a,
                                            ResultObjects.UnitOfComparison b,
                                            ResultObjects.DomainOfComparison domain)
        {
            // Four stages can send a side right: no results, no data matching the criterion, no
            // text, and no average or a NaN average.
            var unitA = provider.GetCachedResults(a, domain);
            var unitB = provider.GetCachedResults(b, domain);

            // garbage data to the right
            int cmp;
            if (ShiftGarbageDataToTheRight(unitA, unitB, out cmp))
                return cmp;

            // get smiles items
            var smilesA = a.Structure.RSmiles;
            var smilesB = b.Structure.RSmiles;

            // get conversions
            var conv = domain.DomainTask.Options.FormatOptions.Conversion as UoM.SmoothConvert.ConversionCollection;

            // FilterDataByFamily is a lazy iterator. Materializing it makes the data an
            // ICollection, which ShiftGarbageDataToTheRight needs in order to see an empty list; a
            // bare IEnumerable would pass its check as valid data.
            var dataA = FilterDataByFamily(unitA, domain.SortCriteria, conv, smilesA).ToList();
            var dataB = FilterDataByFamily(unitB, domain.SortCriteria, conv, smilesB).ToList();

            // null data results should be shifted to the right
            if (ShiftGarbageDataToTheRight(dataA, dataB, out cmp))
                return cmp;

            // compare by text (categorization)
            if (!domain.SortCriteria.IsContinuousUnit)
            {
                // produce output
                var formatOptions = domain.DomainTask.Options.FormatOptions;
                // GetDataText drops empty texts, so non-empty data can still yield an empty list;
                // hence the second garbage check.
                var sortedA = GetDataText(dataA, smilesA, formatOptions);
                var sortedB = GetDataText(dataB, smilesB, formatOptions);

                if (ShiftGarbageDataToTheRight(sortedA, sortedB, out cmp))
                    return cmp;

                // compare categorical results
                cmp = CompareOrderedStringList(sortedA, sortedB);
            }
            else
            {
                // compare continuous results
                var sortA = GetAverageResult(dataA);
                // The || short-circuits, so .Value is read only after both averages are known to
                // be non-null.
                var sortB = GetAverageResult(dataB);

                // null data results should be shifted to the right
                if (ShiftGarbageDataToTheRight(sortA, sortB, out cmp) || ShiftNaNToTheRight(sortA.Value, sortB.Value, out cmp))
                    return cmp;

                cmp = CompareDouble(sortA.Value, sortB.Value);
            }

            // reverse comparison if descending mode
            return domain.Mode == Declarations.SortType.Ascending ? cmp : -cmp;
        }

        /// <summary>
        /// Yields only data matching the criterion. Continuous criteria take values in the exact
        /// preferred unit, converted to it. Categorical criteria take values of the same family,
        /// turned into a category index.
        /// </summary>
        private static IEnumerable<General.Data.IScalarData> FilterDataByFamily (IEnumerable<Results.ToolboxResult> results, General.Tools.SortCriteria hUnit, 
                                                                                 UoM.SmoothConvert.ConversionCollection conv, string smiles)
        {
            foreach (var res in results)
            {
                var data = GetScalarData(res);
                if ((data == null) || (data.Unit == null) || (data.Unit.Family == null))
                    continue;
                
                var prefUnit = data.Unit.PreferredUnitString(conv);
                if (prefUnit == null)
                    continue;

                // Continuous criteria need the exact preferred unit. Categorical criteria only
                // need the same family, matched by InvCode.
                if ((hUnit.IsContinuousUnit && !hUnit.Unit.Equals(prefUnit)) ||
                    (!hUnit.IsContinuousUnit && hUnit.Family.InvCode != prefUnit.Family.InvCode))
                    continue;

                if (hUnit.IsContinuousUnit)
                {
                    // standard continuous case
                    var value = data.Unit.ConvertTo(data.Value, prefUnit, smiles);
                    // Converting to the preferred unit puts all values to be averaged in one unit.
                    // The qualifier is set to Equal, so any qualifier on the source value is not
                    // carried into the comparison.
                    yield return new General.Data.ScalarData(value, General.Data.DataQualifier.Equal, prefUnit);
                }
                else
                {
                    // categorical case - determine the index and stroe it as a number
                    yield return General.Data.ToolboxGeneralDataTools.ConvertCategoricalDataToNewScalarData(data, prefUnit.Family as UoM.IQualitativeFamily, smiles);
                }
            }
        }

        /// <summary>
        /// Shift garbage data to the right side, return 1 if b receives null reference and 0 if a also receives null reference.
        /// If a given objects are empty ienumerable collections the same behavior applies.
        /// </summary>
        /// <param name="a">Item A.</param>
        /// <param name="b">Item B.</param>
        /// <param name="comp">Null comparison.</param>
        /// <returns>True if any null reference was send.</returns>
        private static bool ShiftGarbageDataToTheRight(object a, object b, out int comp)
        {
            // Null or empty input always sorts after real data. Callers return this result before
            // applying the descending reversal, so garbage stays last in both modes. Two nulls or
            // two empty collections give 0 and true.
            comp = 0;
            if ((a == null) || (b == null))
            {
                if ((a != null) || (b != null))
                    comp = b == null ? -1 : 1;
                return true;
            }

            ICollection colA = a as ICollection;
            ICollection colB;

            // Only ICollection instances are checked for emptiness. An empty string is not an
            // ICollection and counts as data, and if only one side is a collection no emptiness
            // check happens.
            if ((colA == null) || ((colB = b as ICollection) == null))
                return false;

            if ((colA.Count == 0) || (colB.Count == 0))
            {
                if ((colA.Count != 0) || (colB.Count != 0))
                    comp = colB.Count == 0 ? -1 : 1;
                return true;
            }

            return false;
        }

        private static List<string> GetDataText(IEnumerable<General.Data.IScalarData> results, string smiles, General.IToolboxFormatOptions opt)
        {
            List<string> list = new List<string>();
            foreach (var r in results)
            {
                if (r == null)
                    continue;

                string dataText = string.Empty;
                // r.Unit.Family must be non-null; FilterDataByFamily drops items without it.
                if (r.Unit.Family.UnitType == UoM.DataValueType.Category)
                    dataText = General.Data.ToolboxGeneralDataTools.GetCategoricalUnitIndex(r.Unit).ToString();
                else
                {
                    var d = r as General.Data.IData;
                    string unusedSmilesReducedText;
                    if (d != null)
                        dataText = d.DataPointText(opt, smiles, out unusedSmilesReducedText, true, false, true);
                    else
                        dataText = r.ScalarToText(opt, smiles, out unusedSmilesReducedText, false, false);
                }
                    
                if (!string.IsNullOrEmpty(dataText))
                    list.Add(dataText);
            }

            // The default comparer sorts numeric text as text, so "10" precedes "9" in this list
            // even though the items are later compared numerically.
            var orderedList = list.OrderBy(x => x).ToList();
            return orderedList;
        }

        /// <summary>
        /// Only values that are present are averaged: {2, none, 4} gives 3. If no value is present,
        /// the result is null.
        /// </summary>
        private static double? GetAverageResult(IEnumerable<General.Data.IScalarData> results)
        {
            var toAverage = results.Where(x => x.Value.HasValue);
            if (!toAverage.Any())
                return null;
            return toAverage.Average(x => x.Value.Value);
        }

        /// <summary>
        /// Compares position by position: numerically when both items parse as int, otherwise with
        /// invariant culture. If one list is a prefix of the other, the shorter one comes first.
        /// Example: ["2","x"] against ["10"] gives -1 because 2 &lt; 10.
        /// </summary>
        private static int CompareOrderedStringList(IReadOnlyList<string> a, IReadOnlyList<string> b)
        {
            var minCnt = Math.Min(a.Count, b.Count);
            for (int i = 0; i < minCnt; i++)
            {
                int cmp;
                if (!CompareStringNumericData(a[i], b[i], out cmp))
                    cmp = StringComparer.InvariantCulture.Compare(a[i], b[i]);

                if (cmp != 0)
                    return cmp;
            }
            return a.Count.CompareTo(b.Count);
        }

        private static bool CompareStringNumericData(string a, string b, out int cmp)
        {
            cmp = 0;
            int vala, valb;
            // int.TryParse reads with the current culture. Decimals such as "1.5" and numbers
            // beyond the int range fall back to text comparison. Example: "9" and "10" give -1
            // here, where text order would give 1.
            if (int.TryParse(a, out vala) && int.TryParse(b, out valb))
            {
                if (vala != valb)
                    cmp = vala < valb ? -1 : 1;
                return true;
            }
            return false;
        }

        private static int CompareDouble(double a, double b)
        {
            // The tolerance is not scaled by magnitude.
            if (Math.Abs(a - b) <= Epsilon)
                return 0;
            return a > b ? 1 : -1;
        }

        /// <summary>
        /// NaN goes right in both modes; two NaNs give 0 and true.
        /// </summary>
        private static bool ShiftNaNToTheRight(double x, double y, out int cmp)
        {
            cmp = 0;
            var nanA = double.IsNaN(x);
            var nanB = double.IsNaN(y);

            if (!nanA && !nanB)
                return false;

            // NaN is above the NULL (number != number)
            if (nanA && !nanB)
                cmp = 1;
            else if (!nanA && nanB)
                cmp = -1;

            return true;
        }

        /// <summary>
        /// Only data point and calc results carry scalar data. Any other result type yields null
        /// and is skipped by callers.
        /// </summary>
        private static General.Data.IScalarData GetScalarData(Results.ToolboxResult result)
        {
            Results.ToolboxDataPointResult dpr;
            if ((dpr = result as Results.ToolboxDataPointResult) != null)
                return dpr.Data;

            Results.ToolboxCalcResult cr;
            if ((cr = result as Results.ToolboxCalcResult) != null)
                return cr.Data;

            return null;
        }

        /// <summary>
        /// A unit's Cache slot is shared by all the cached helpers. Each one tests for its own
        /// type, so a value of another type is fetched again and overwritten.
        /// </summary>
        private static string GetCachedText (this ResultProviders.ResultProvider provider, 
                                             ResultObjects.UnitOfComparison unit, 
                                             ResultObjects.DomainOfComparison domain)
        {
            string strRes;
            // unit's cache may hold desired string value
            if ((strRes = unit.Cache as string) != null)
                return strRes;

            // get the reults and add storage for converter to return
            var dct = new Dictionary<Chemicals.IStructure, List<Results.ToolboxResult>>
                    {
                        { unit.Structure, new List<Results.ToolboxResult>() }
                    };

            provider.GetResults(domain.DomainTask, domain.List, true, dct);
            // First() relies on dct holding only this structure's entry.
            var list = dct.First().Value;
            // convert if any data is presented
            if (list.Any())
            {
                var tmp = list.ResultsToText(unit.Structure, provider, domain.ResultFormatter);
                // The texts are joined without a separator.
                strRes = string.Join("", tmp);
            }
            else
            {
                // The empty string is cached too. Being non-null, it passes the cache check on the
                // next call, so it is not fetched again.
                strRes = string.Empty;
            }
            
            // store the data result to the cache for further use
            unit.Cache = strRes;
            return strRes;
        }

        private static List<Results.ToolboxResult> GetCachedResults (this ResultProviders.ResultProvider provider,
                                                                     ResultObjects.UnitOfComparison unit, 
                                                                     ResultObjects.DomainOfComparison domain)
        {
            List<Results.ToolboxResult> res;
            if ((res = unit.Cache as List<Results.ToolboxResult>) != null)
                return res;

            // get the reults and add storage for converter to return
            var dct = new Dictionary<Chemicals.IStructure, List<Results.ToolboxResult>>
                    {
                        { unit.Structure, new List<Results.ToolboxResult>() }
                    };

            provider.GetResults(domain.DomainTask, domain.List, true, dct);
            res = dct.First().Value;

            // store the data result to the cache for further use
            unit.Cache = res;
            return res;
        }

        private static List<string> GetCachedProfilerCategories(this ResultProviders.ResultProvider provider,
                                                     ResultObjects.UnitOfComparison unit,
                                                     ResultObjects.DomainOfComparison domain)
        {
            List<string> orderedCategories;
            if ((orderedCategories = unit.Cache as List<string>) != null)
                return orderedCategories;

            // get the reults and add storage for converter to return
            var dct = new Dictionary<Chemicals.IStructure, List<Results.ToolboxResult>>
                    {
                        { unit.Structure, new List<Results.ToolboxResult>() }
                    };

            provider.GetResults(domain.DomainTask, domain.List, true, dct);
            // Sorting lets CompareOrderedStringList compare categories position by position,
            // whatever order the provider returned.
            orderedCategories = dct.First().Value.ResultsToText(unit.Structure, provider, domain.ResultFormatter)
                .OrderBy(x => x).ToList();
            // store the data result to the cache for further use
            unit.Cache = orderedCategories;
            return orderedCategories;
        }

        private static Tuple<int, bool, string> GetCachedMetabolitesRecord(this Profiling.MetabolismResultProvider provider,
                                                                           ResultObjects.UnitOfComparison unit,
                                                                           ResultObjects.DomainOfComparison domain)
        {
            // Direct cast: the cache must be null or hold this tuple of count, ranked flag and
            // remark. A cached value of any other type throws InvalidCastException here.
            var record = (Tuple<int, bool, string>)unit.Cache;
            if (record == null)
            {
                // get the reults 
                var metabolism = provider.GetResultsForChem(domain.List, unit.Structure);
                // No result, or no metabolite list, counts as 0.
                int metabCnt = (metabolism != null && metabolism.Metabolites != null) ? metabolism.Metabolites.Count : 0;

                // assess its reliability
                bool isRanking;
                ProfilingResults.NoMetaboliteResult res;
                // A null result is not a NoMetaboliteResult, so it counts as ranked with a count
                // of 0. A NoMetaboliteResult is ranked only when its remark is null or empty;
                // otherwise it is ordered by its remark.
                isRanking = !(metabolism is ProfilingResults.NoMetaboliteResult) || ((res = metabolism as ProfilingResults.NoMetaboliteResult) != null && string.IsNullOrEmpty(res.Remark));

                // take the remark
                string remark = (metabolism as ProfilingResults.NoMetaboliteResult)?.Remark ?? string.Empty;

                // store the data result to the cache for further use
                record = new Tuple<int, bool, string>(metabCnt, isRanking, remark);
                unit.Cache = record;
            }
            return record;
        }

        #endregion
    }
}
