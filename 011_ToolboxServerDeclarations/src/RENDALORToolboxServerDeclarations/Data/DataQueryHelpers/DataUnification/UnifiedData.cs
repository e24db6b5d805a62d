/*
 * Named list of base-unit values, compared by name and by list contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.UoM.Interfaces.SmoothConvert;
using Toolbox.General.Metadata;

namespace RENDALOR.Toolbox.Server.Declarations.Data.DataQueryHelpers.DataUnification
{
    public class UnifiedData : INamedField, IEquatable<UnifiedData>
    {
        public string Name { get; set; }

        public List<ConvertData> DataList { get; set; }

        public bool Equals(INamedField other)
        {
            UnifiedData data = other as UnifiedData;

            return (data != null) && Equals(data);
        }

        /// <summary>
        /// Names must match ignoring case under the invariant culture. Lists must both be null or
        /// have equal length, and then each entry here must equal, by ConvertData equality, some
        /// entry in the other list. Order does not matter.
        /// </summary>
        public bool Equals(UnifiedData other)
        {
            var result =
                other != null &&
                this.Name.Equals(other.Name, StringComparison.InvariantCultureIgnoreCase) &&
                ((DataList == null && other.DataList == null) ||
                 (DataList != null && other.DataList != null && DataList.Count == other.DataList.Count));

            if (!result)
                return false;

            if (DataList == null)
                return true;

            return DataList.All(convertData => other.DataList.Any(v => Equals(v, convertData)));
        }
    }
}
