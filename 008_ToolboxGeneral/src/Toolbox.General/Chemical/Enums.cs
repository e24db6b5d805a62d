using System;

namespace Toolbox.General
{
    /// <summary>
    /// Standalone and Server are aliases of 0 and 1; ToString on a shared value may return either
    /// name, so compare values, not names.
    /// </summary>
    [Serializable]
    public enum ServerMode
    {
        SingleUser = 0,
        MultiUser = 1,

        /// <summary>
        /// A single-user server, running with the client (<see cref="SingleUser"/>).
        /// </summary>
        Standalone = SingleUser,

        /// <summary>
        /// A server for many users (<see cref="MultiUser"/>).
        /// </summary>
        Server = MultiUser,

        /// <summary>
        /// A client of a server.
        /// </summary>
        Client = 2,
    }

    /// <summary>
    /// Values start at 1, so default(ToolboxTopologicalCalculatorEnum), which is 0, names no
    /// calculator.
    /// </summary>
    public enum ToolboxTopologicalCalculatorEnum
    {
        NumberOfAromaticBonds = 1,
        NumberOfCyclicBonds = 2,
        NumberOfDoubleBonds = 3,
        NumberOfHeavyAtoms = 4,
        NumberOfNitroGroups = 5,
        NumberOfRings = 6,
        NumberOfSingleBondsAndH = 7,
        NumberOfSingleBonds = 8,
        NumberOfRelativeNAtoms = 9,
    }

    /// <summary>
    /// How to treat stereo centers
    /// </summary>
    [Serializable]
    public enum StereoMode
    {
        /// <summary>
        /// Treat stereo centers as well
        /// </summary>
        AccountStereo = 1,

        /// <summary>
        /// Ignore all stereo configurations
        /// </summary>
        IgnoreStereo = 2,

        /// <summary>
        /// AsItIs, also reached as Original, has no case in DocumentTypeFromStereoMode, so passing
        /// it there throws.
        /// </summary>
        AsItIs = 3,

        TautomericSet = 4,

        /// <summary>
        /// The structures as they are given (<see cref="AsItIs"/>).
        /// </summary>
        Original = AsItIs
    }
}
