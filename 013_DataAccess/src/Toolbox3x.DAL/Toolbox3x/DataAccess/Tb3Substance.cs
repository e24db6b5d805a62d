/*
 * One chemical row from GetSubstances, with its ID, CAS number, SMILES and ';'-joined names.
 */
using NPoco;
using System.Data.OleDb;

namespace Toolbox3x.DAL.DataAccess
{
    public class Tb3Substance
    {
        [Column("CHEMID")]
        public int ID { get; set; }
        [Column("CAS")]
        public int CAS { get; set; }
        [Column("Smiles")]
        public string Smiles { get; set; }
        [Column("Name")]
        public string Name { get; set; }
    }
}
