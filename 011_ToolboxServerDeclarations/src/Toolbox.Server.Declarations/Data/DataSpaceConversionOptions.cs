/*
 * Carries the switches that control how a data point query is turned into DataSpace objects: unit
 * unification, sub-path expansion, adding the endpoint name as text metadata, plus the fetch type
 * and stereo mode.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Data.DataQueryHelpers
{
    using global::Toolbox.General;

    public class DataSpaceConversionOptions
    {
        public bool UnifyNumericalData { get; set; }
        public bool ExtractSubPaths { get; set; }
        public bool IncludeEndpointPathAsMetaData { get; set; }
        public DataFetchType FetchType { get; set; }
        public StereoMode StereoMode { get; set; }

        public DataSpaceConversionOptions(DataFetchType fetchType, StereoMode stereoMode)
        {
            // UnifyNumericalData is not set here, so it keeps the bool default of false.
            ExtractSubPaths = false;
            IncludeEndpointPathAsMetaData = false;
            FetchType = fetchType;
            StereoMode = stereoMode;
        }
    }
}
