/*
 * A row ID paired with a parsed scale declaration.
 */
using RENDALOR.UoM.Interfaces.ScaleDeclarations;
using NPoco;

namespace Toolbox3x.DAL.DataAccess
{
    public class TB3Scale
    {
        public int ID { get; set; }
        public ScaleDeclaration Scale { get; set; }
    }
}
