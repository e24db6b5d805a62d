/*
 * Hybridization states numbered in order, from undefined (0) through sp3d5 (9).
 */
using System.ComponentModel;

namespace RENDALOR.MolGraph.Declarations.AtomQualifiers
{
    /// <summary>
    /// Specification of atom state
    /// </summary>
    [Description("Hybridization of at atom")]
    public enum Hybridization
    {
        /// <summary>
        /// Because undefined is the zero value, it is also the default of an unset field of this
        /// type.
        /// </summary>
        [Description("Undefined hybridization")]
        undefined,

        [Description("SP1 - Linear")]
        sp1,

        [Description("SP2 - trigonal planar ")]
        sp2,

        [Description("SP3 - tetrahedral ")]
        sp3,

        /// <summary>
        /// These members have no Description attribute.
        /// </summary>
        planar3,
        sp3d1,
        sp3d2,
        sp3d3,
        sp3d4,
        sp3d5,
    }
}
