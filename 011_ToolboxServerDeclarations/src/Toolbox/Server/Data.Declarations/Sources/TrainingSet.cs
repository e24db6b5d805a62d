/*
 * A registered source whose name-only constructor always passes the NotDistribute QA flag to its
 * base.
 */
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.Server.Declarations.Sources
{
    public class TrainingSet : RegisteredSource
    {
        public TrainingSet(string name)
            : base(name, SubstanceSourceQaFlag.NotDistribute)
        {

        }

        /// <summary>
        /// Passes no flag of its own; the base constructor handles the Source it is given.
        /// </summary>
        public TrainingSet(Source other)
            : base(other)
        { }
    }
}
