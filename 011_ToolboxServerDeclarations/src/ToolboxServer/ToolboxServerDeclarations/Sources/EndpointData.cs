/*
 * Immutable pair of an endpoint name and its entry count; DatabaseStat sums these counts into its
 * database total.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Sources
{
    public class EndpointData
    {
        public string Endpoint { get; private set; }

        public int DataCount { get; private set; } //thats number of entities storing

        public EndpointData(string endpoint, int count)
        {
            this.Endpoint = endpoint;
            DataCount = count;
        }
    }
}
