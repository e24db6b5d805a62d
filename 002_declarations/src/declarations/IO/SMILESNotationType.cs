using System;

namespace RENDALOR.MolGraph.Declarations
{
    /// <summary>
    /// Exported molecular notation
    /// </summary>
    public enum SMILESNotationType
    {
        /// <summary> OASIS SMILES notation </summary>
        OasisSMILES,

        /// <summary>  Oasis fragment SMILES </summary>
        OasisFragmentSMILES,

        OasisScreen,

        /// <summary>  Daylight SMILES (Version 2001.3 April 21, 2009) </summary>
        Dayligth,

        DaylightFragmentSMILES,

        /// <summary> Oasis SMILES of an atom with the qualifiers asked for </summary>
        Oasis,

        /// <summary> Oasis SMILES with extensions </summary>
        OasisExt,

        /// <summary> Daylight SMILES with extensions </summary>
        DayligthExt,

        /// <summary>
        /// Daylight equals Dayligth, and DaylightSmarts equals DaylightFragmentSMILES. Each pair is
        /// one value, so a switch lists only one name of each.
        /// </summary>
        Daylight = Dayligth,

        DaylightSmarts = DaylightFragmentSMILES,
    }
}
