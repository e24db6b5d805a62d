/*
 * Snapshot of data buckets and an info item, plus a saved DataState per producer that can be
 * written back later. StoreDataProducerState captures a producer's current state.
 * RestoreDataProducerState writes every saved state back and reattaches producers that their
 * parent no longer holds.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Reporting.InfoItems;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.Endpoint;
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.Server.Declarations.ChemList
{
    public class DataState
    {
        public IReadOnlyList<IResultsBucket<IDataWithId>> DataBuckets { get; }
        public EndpointDataVariationInfoItem DataInfoItem { get; }


        readonly Dictionary<DataResultProducer, DataProducerState> _producersData = new Dictionary<DataResultProducer, DataProducerState>();

        public DataState(IEnumerable<IResultsBucket<IDataWithId>> dataBuckets, EndpointDataVariationInfoItem dataInfoItem)
        {
            DataBuckets = new List<IResultsBucket<IDataWithId>>(dataBuckets);
            DataInfoItem = dataInfoItem;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the same producer is stored twice.
        /// </summary>
        public void StoreDataProducerState(DataResultProducer dataProducer)
        {
            _producersData.Add(dataProducer, dataProducer.DataState);
        }

        public HashSet<DataResultProducer> AllProducers()
        {
            return new HashSet<DataResultProducer>(_producersData.Keys);
        }

        /// <summary>
        /// Restores the state of every stored producer, but only producers reattached to their
        /// parent appear in the returned set; producers still attached are left in place.
        /// </summary>
        public HashSet<DataResultProducer> RestoreDataProducerState()
        {
            var resultSet = new HashSet<DataResultProducer>();

            foreach (var stored in _producersData)
            {
                var dp = stored.Key;
                dp.DataState = stored.Value;
                if (dp.Parent.HasChildNode(dp))
                    continue;

                dp.Parent.AddChildNode(dp);
                resultSet.Add(dp);
            }

            return resultSet;
        }
    }
}
