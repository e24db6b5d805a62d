/*
 * A name/value text pair for data point metadata.
 */
using NPoco;
using System.Data.OleDb;

namespace Toolbox3x.DAL
{
    public class Tb3TextMetaData
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public Tb3TextMetaData(string name, string value)
        {
            Name = name;
            Value= value;
        }
        /// <summary>
        /// Lets Fetch build instances from rows; the two-argument constructor is used for the added
        /// Endpoint entry.
        /// </summary>
        public Tb3TextMetaData()
        { }
    }
}
