/*
 * Value shape shared by raw and resolved points: nullable mean, min and max, plus unit ID and
 * resolved unit text.
 */
using NPoco;
using System.Data.OleDb;

namespace Toolbox3x.DAL
{
    public class Tb3Value
    {
        public double? MeanValue { get; set; }
        public double? MinValue{ get; set; }
        public double? MaxValue { get; set; }
        public int? UnitID { get; set; }
        public string Unit { get; set; }
        public int Qualifiers { get; set; }
    }
}
