/*
 * Pairs an immutable structure with a settable untyped cache object that callers fill and read
 * themselves.
 */
using RENDALOR.Toolbox.Interfaces.Chemicals;

namespace RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects
{
    public class UnitOfComparison
    {
        public IStructure Structure { get; }
        public object Cache { get; set; }

        public UnitOfComparison(IStructure structure)
        {
            Structure = structure;
        }
    }
}
