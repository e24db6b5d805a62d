/*
 * Registered source kind with no members of its own; both constructors pass straight through to
 * RegisteredSource.
 */
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.Server.Declarations.Sources
{
    public class Inventory : RegisteredSource
    {
        public Inventory(string name, SubstanceSourceQaFlag qaFlag) : base(name, qaFlag)
        {
        }

        public Inventory(Source other) : base(other)
        {
            
        }
    }
}
