using System.ComponentModel;

namespace RENDALOR.MolGraph.Declarations.AtomQualifiers
{
    /// <summary>
    /// Astraction of number of cycles in which atom participate. 
    /// </summary>
    public enum CyclicMembership
    {
        /// <summary>
        /// NotCyclic is -1 so that the default 0 means not defined rather than not cyclic.
        /// </summary>
        [Description("Not Cyclic")]
        NotCyclic = -1,

        [Description("Not Defined")]
        Undefined = 0,

        /// <summary>
        /// SingleAndMore and DoubleAndMore are 101 and 202, so they never equal StrictSingleCycle.
        /// </summary>
        [Description("Belongs only to one cycle")]
        StrictSingleCycle = 1,

        /// <summary>
        /// Belongs to 1 or more cycles
        /// </summary>
        [Description("Belongs to one or more cycles")]
        SingleAndMore = 101,

        /// <summary>
        /// Belongs to 2 or more cycles
        /// </summary>
        [Description("Belongs to two or more cycles")]
        DoubleAndMore = 202,

    }
}
