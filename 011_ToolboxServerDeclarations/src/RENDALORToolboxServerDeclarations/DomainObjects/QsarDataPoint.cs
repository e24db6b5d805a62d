/*
 * Builds QSAR prediction data points that take their ids from a shared counter instead of a
 * database, and lets their description be replaced.
 */
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Metadata;

namespace RENDALOR.Toolbox.Server.Declarations.Data
{
    public class QsarDataPoint: DataPoint, INonDbPositionalData, IToolboxDescriptionEditable
    {
        /// <summary>
        /// Shared by all instances. Interlocked.Increment gives concurrent constructors distinct
        /// ids, the first being 1000000001.
        /// </summary>
        private static int _uniqueIdGenerator = 1000000000;
        
        public QsarDataPoint(EndpointPath path, MeasuredData data) : 
            base(path, data, System.Threading.Interlocked.Increment(ref _uniqueIdGenerator))
        {
        }

        public QsarDataPoint(EndpointPath path, MeasuredData data, IDescription description) : 
            base(System.Threading.Interlocked.Increment(ref _uniqueIdGenerator), path, data, description.StringDescription.Values, description.ValueDescription.Values)
        {
        }

        public void ReplaceDescription(IDescription description)
        {
            // Clears the existing metadata first, so the result holds only the given description's
            // string and numeric entries.
            _description.Clear();
            foreach (string Ma in description.StringDescription.Keys)
                _description.AddStringMetaData(description.StringDescription[Ma]);
            foreach (string Ma in description.ValueDescription.Keys)
                _description.AddNumericalMetaData(description.ValueDescription[Ma]);
        }
        public override DataType DataType => DataType.PredictionQsar;
    }
}
