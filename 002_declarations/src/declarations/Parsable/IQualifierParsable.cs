using System.Linq;

namespace RENDALOR.MolGraph.Declarations.Parsable
{
    /// <summary>
    /// Derived from libray item classes defines the atom property.
    /// </summary>
    public interface IQualifierParsable : INumParsable, IStringParsable
    {
        /// <summary>
        /// Flags for the notations and parse paths in which the qualifier is accepted.
        /// </summary>
        ParsableQualifierCapabilities ParseCapabilities { get; }

        /// <summary>
        /// Text of the qualifier in the Oasis notation and, below, in the Daylight notation.
        /// </summary>
        string OasisKey { get; }

        string DaylightKey { get; }

        /// <summary>
        /// Determines wheter qualifier can be parsed as independent entry or has to be parsed as part of brackets atom definition [C bla bla bla ]
        /// </summary>
        /// <returns></returns>
        bool AllowToParseSelf();

        /// <summary>
        /// Tests the qulifier has right value for atom or creates the right qualifier
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        bool Accept(IEditAtom value);
    }
}
