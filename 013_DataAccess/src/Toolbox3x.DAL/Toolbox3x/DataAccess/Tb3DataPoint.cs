/*
 * One resolved measurement from ReadData. It carries the endpoint path segments, the scale ID and
 * index, and the text and numeric metadata lists built for that point.
 */
using System.Collections.Generic;
using NPoco;
using System.Data.OleDb;

namespace Toolbox3x.DAL
{
    public class Tb3DataPoint: Tb3Value
    {
        public int? ScaleID { get; set; }
        public int? ScaleIndex { get; set; }
        public IEnumerable<string> EndpointPath { get; set; }
        public List<Tb3TextMetaData> MetaData { get; set; }
        public List<Tb3NumericalMetaData> NumericalMetaData { get; set; }
    }
}
