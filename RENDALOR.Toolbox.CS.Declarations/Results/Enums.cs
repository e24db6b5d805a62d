using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// Kind of a calculated cell result.
    /// </summary>
    [DataContract]
    public enum CalculationType
    {
        [EnumMember]
        String,

        /// <summary>
        /// The value was not calculated (e.g. no 3D structure).
        /// </summary>
        [EnumMember]
        DummyNotCalculated
    }

    /// <summary>
    /// Which of several data points of a node a cell shows.
    /// </summary>
    [DataContract]
    public enum ResultFilterType
    {
        [EnumMember]
        None,
        [EnumMember]
        Average,
        [EnumMember]
        Maximum,
        [EnumMember]
        Minimum,
        [EnumMember]
        Experimental,
        [EnumMember]
        Estimated,
        [EnumMember]
        ExperimentalAndEstimated
    }
}
