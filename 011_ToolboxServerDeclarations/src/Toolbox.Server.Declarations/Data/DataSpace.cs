/*
 * Describes one query scope: the endpoint paths to search, the sources, the stereo mode and what
 * kind of data to fetch. The base class receives a single path, the only path or the first of
 * many, while EndpointPaths keeps the full list. SetMetadata appends text or parameter queries to
 * lists held by the base class.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Data
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using global::Toolbox.General;
    using global::Toolbox.General.EndpointTree;
    using Queries.Definitions.DataQuery;
    using Sources;

    public class DataSpace : DataDefinitionBase
    {
        public DataFetchType WhatToQuery { get; private set; }

        public void SetMetadata(IEnumerable<TextQuery> metaList)
        {
            foreach (var textMetaData in metaList)
            {
                TextMetadata.Add(textMetaData);
            }
        }

        public void SetMetadata(IEnumerable<ParameterQuery> metaList)
        {
            foreach (var textMetaData in metaList)
            {
                DescriptorList.Add(textMetaData);
            }
        }

        public IReadOnlyList<EndpointPath> EndpointPaths { get; private set; }

        public DataSpace(
            EndpointPath path,
            IEnumerable<Source> sourceList,
            StereoMode mode,
            DataFetchType whatToQuery) : base(path, sourceList, mode)
        {
            WhatToQuery = whatToQuery;
            // The single path is also exposed as a one-element list, so callers can always read
            // EndpointPaths.
            EndpointPaths = new List<EndpointPath>() {path};
        }

        public DataSpace(
            ICollection<EndpointPath> path,
            IEnumerable<Source> sourceList,
            StereoMode mode,
            DataFetchType whatToQuery) : base(path.FirstOrDefault(), sourceList, mode)
        {
            WhatToQuery = whatToQuery; EndpointPaths = path.ToList();
        }
    }
}
