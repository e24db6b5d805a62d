/*
 * Unified entries for one data point, keyed by its id; the list starts empty, and DataUnifier
 * fills it with descriptors first.
 */
using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations.Data.DataQueryHelpers.DataUnification
{
    public class UnifiedDataCollection
    {
        public int Id { get; private set; }
        public IList<UnifiedData> Datalist { get; protected set; }

        public UnifiedDataCollection(int id)
        {
            Id = id;
            Datalist = new List<UnifiedData>();
        }
    }
}
