/*
 * One named numeric value, with its mean, min, max and unit.
 */
using NPoco;
using System.Data.OleDb;

namespace Toolbox3x.DAL
{
    public class Tb3NumericalMetaData: Tb3Value
    {
        public string Name { get; set; }
    }
}
