/*
 * Summarises what a database holds as a list of paths, each carrying per-endpoint entry counts.
 * Endpoints and EndpointPaths are rebuilt from that list on every read. The total entry count is
 * computed once and then cached. The list is filled only by the constructor, so the cached total
 * stays consistent with it.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Server.Declarations.Data;

namespace RENDALOR.Toolbox.Server.Declarations.Sources
{
    public class DatabaseStat
    {
        private int _id;
        public int ID => _id;

        public int DataCount => GetDataCount();


        public IReadOnlyCollection<string> Endpoints
        {
            get
            {
                // Flattens the endpoint names of every path and drops duplicates, so an endpoint
                // stored under two paths is listed once.
                return EndpointsByPath.SelectMany(x=>x.EndpointData.Select(y=>y.Endpoint)).Distinct().ToList();
            }
        }



        public IReadOnlyCollection<EndpointPath> EndpointPaths
        {
            get
            {
                // Yields one path per DatabaseDataPath in stored order, duplicates kept.
                return  EndpointsByPath.Select(x=>x.Path).ToList();
            }
        }


        /// <summary>
        /// Available paths/ Endpoints and number of entries 
        /// </summary>
        public IReadOnlyCollection<DatabaseDataPath> EndpointsByPath
        {
            get
            {
                return _dataDescription;
            }
        }



        int GetDataCount()
        {
            // -1 marks the sum as not yet computed. Example: one path with endpoint counts 3 and 4
            // and another with 5 give 12, which is stored and returned on later reads.
            if (this._dataCount==-1)
            {
                _dataCount = EndpointsByPath.Sum(x => x.EndpointData.Sum(y => y.DataCount));;
            }
            return _dataCount;
        }


        readonly List<DatabaseDataPath> _dataDescription = new List<DatabaseDataPath>();

        int _dataCount = -1;
        /// <summary>
        /// Adds each given path to the private list; paths must not be null, or the foreach throws.
        /// </summary>
        public DatabaseStat(int id, IEnumerable<DatabaseDataPath> paths)
        {
            _id = id;
            foreach (var p in paths)
            {
                _dataDescription.Add(p);
            }
        }
    }
}
