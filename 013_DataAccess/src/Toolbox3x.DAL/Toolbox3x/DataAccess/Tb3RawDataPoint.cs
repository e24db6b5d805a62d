/*
 * One datalink row read by ReadData, holding the ID columns before they are looked up. Tb3Reader
 * turns each row into a Tb3DataPoint.
 */
using NPoco;
using System.Data.OleDb;

namespace Toolbox3x.DAL.DataAccess
{
    public class Tb3RawDataPoint: Tb3Value
    {
        public int ID { get; set; }
        public int ChemicalID { get; set; }
        public int? EndpointID { get; set; }
        public int? DurationID { get; set; }
        public int PredefinedEndpointPathID { get; set; }
        public int ScaleID { get; set; }
        public int Category { get; set; }
        public int MetaDataLinkID { get; set; }
    }
}
