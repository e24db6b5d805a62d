/*
 * Converts metadata values, measured values and whole data points into UnifiedData entries
 * expressed in base units. Each conversion packs value, minimum, maximum and unit into a
 * ConvertData. The unit then expands it into base-unit values for the given structure, and the
 * result is materialized as a list. The data point variant gathers one entry per descriptor plus
 * one for the point's own measurement.
 */
using System.Linq;
using RENDALOR.Toolbox.Interfaces.Data;
using RENDALOR.UoM.Interfaces.SmoothConvert;
using Toolbox.General.Data;
using Toolbox.General.Metadata;

namespace RENDALOR.Toolbox.Server.Declarations.Data.DataQueryHelpers.DataUnification
{
    public static class DataUnifier
    {
        public static UnifiedData ConvertToUnifiedData(this IDataMetaData data, string structure)
        {
            var d = new ConvertData(data.Value, data.MinValue, data.MaxValue, data.Unit);
            var baseUnitConvered = d.Unit.ToBaseUnits(d, structure);
            return new UnifiedData { Name = data.Name, DataList = baseUnitConvered.ToList() };
        }

        public static UnifiedData ConvertToUnifiedData(this IMeasuredData data, string structure)
        {
            var d = new ConvertData(data.Value, data.MinValue, data.MaxValue, data.Unit);
            var baseUnitConvered = d.Unit.ToBaseUnits(d, structure);
            return new UnifiedData { Name = data.Parameter, DataList = baseUnitConvered.ToList() };
        }

        public static UnifiedDataCollection ConvertToUnifiedData(this Data.DataPoint dp, string structure)
        {
            var result = new UnifiedDataCollection(dp.Id);
            foreach (var descriptor in dp.DataDescriptors)
            {
                var ud = descriptor.ConvertToUnifiedData(structure);
                result.Datalist.Add(ud);
            }
            // The cast selects the IMeasuredData overload instead of recursing into this one; the
            // point's own value is appended after all descriptors and is named Data when it has no
            // parameter name.
            var d = ((IMeasuredData)dp).ConvertToUnifiedData(structure);
            if (string.IsNullOrEmpty(d.Name))
                d.Name = "Data";
            result.Datalist.Add(d);

            return result;
        }

    }
}
