/*
 * Abstract layer between Source and the registered kinds Database and Inventory, forwarding both
 * constructors unchanged.
 */
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.Server.Declarations.Sources
{
    public abstract class RegisteredSource : Source
    {

        protected RegisteredSource(string name, SubstanceSourceQaFlag qaFlag) : base(name,qaFlag)
        {
        }

        protected RegisteredSource(Source other):base(other)
        {
        }


    }
}
