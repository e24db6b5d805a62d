using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.Endpoint
{
    ///<summary>combines two states into one</summary>
    public class DataProducerState
    {
        /// <summary>
        /// Combines two states together:
        /// Aggregated data from the first, own from the second.
        /// First: any endpoint that is downstream of another: second: the current endpoint itself
        /// </summary>
        public DataProducerState(IResultsBucket<IDataWithId> ownData, IResultsBucket<IDataWithId> aggData)
        {
            OwnData = ownData;
            AggData = aggData;
        }

        private IResultsBucket<IDataWithId> _aggData;
        public IResultsBucket<IDataWithId> AggData
        {
            // If no aggregated bucket was given, aggregated data falls back to the producer's own
            // data. The result is null only when both are null.
            get => _aggData ?? OwnData;
            private set => _aggData = value;
        }

        public IResultsBucket<IDataWithId> OwnData { get; private set; }
    }
}
