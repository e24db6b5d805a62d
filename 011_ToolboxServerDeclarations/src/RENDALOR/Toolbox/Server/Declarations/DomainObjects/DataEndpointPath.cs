/*
 * Describes a data path tied to an endpoint string and carries database path IDs. It also acts as
 * its own equality comparer, so instances can key sets or dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Toolbox.General.EndpointTree;
using RENDALOR.Toolbox.Server.Declarations.Sources;

namespace RENDALOR.Toolbox.Server.Declarations.Data
{
    public class DataEndpointPath: DataPath, IEqualityComparer<DataEndpointPath>
    {
        private string _endpoint;
        private IReadOnlyList<int> _databasePathIDs;

        public DataEndpointPath(EndpointPath path, string endpoint,IEnumerable<SourceBase> sourceList = null):base(path, sourceList)
        {
            _endpoint = endpoint;
        }
        public string Endpoint => _endpoint;

        public IReadOnlyList<int> DatabasePathIDs
        {
            get => _databasePathIDs;
            set => _databasePathIDs = value;
        }

        public bool Equals(DataEndpointPath x, DataEndpointPath y)
        {
            // Two paths match when their endpoints are equal, their paths give the same "#"-joined
            // string, and their source lists are equal by Equals.
            return x.Endpoint == y.Endpoint && x.EPath.DelimitedString("#") == y.EPath.DelimitedString("#") && x.Source.Equals(y.Source);
        }

        public int GetHashCode(DataEndpointPath obj)
        {
            int hash  = 17;
            // Source names are sorted first, so source order does not change the hash, and a null
            // endpoint counts as empty. Starting from 17, each string's hash is multiplied in; in
            // the default unchecked context the product wraps instead of throwing.
            var stringList = new List<string>(obj.Source.OrderBy(x=>x.Name).Select(x=>x.Name)){obj.Endpoint??string.Empty,obj.EPath.DelimitedString("#")};
            foreach (string s in stringList)
            {
                hash = hash*s.GetHashCode();
            }
            return hash;
        }
    }
}
