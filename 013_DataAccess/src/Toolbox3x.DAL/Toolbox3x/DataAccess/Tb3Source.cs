/*
 * Maps a row of the source table, as selected by GetUserSources, with aliased counts. IsDatabase
 * is computed from the inventory flag rather than read from a column.
 */
using NPoco;
using System.Data.OleDb;

namespace Toolbox3x.DAL.DataAccess
{
    [TableName("source")]
    public class Tb3Source
    {
        [Column("SID")]
        public int ID { get; set; }
        public string Name { get; set; }
        [Column("Inv")]
        public int InventoryFlag { get; set; }
        /// <summary>
        /// Ignore keeps NPoco from mapping this; it is true only when InventoryFlag is 0.
        /// </summary>
        [Ignore]
        public bool IsDatabase
        {
            get
            {
                return InventoryFlag == 0;
            }
        }
        [Column("descr")]
        public string URL { get; set; }
        [Column("scount")]
        public int Substances { get; set; }
        [Column("dcount")]
        public int Data { get; set; }
    }

}
