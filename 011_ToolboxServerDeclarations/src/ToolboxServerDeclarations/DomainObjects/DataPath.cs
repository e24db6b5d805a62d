/*
 * Pairs an endpoint path with a list of sources copied at construction. A null source list leaves
 * it empty, and Source exposes that list for changes.
 */
using System.Collections.Generic;
using Toolbox.General.EndpointTree;
using Toolbox.General.Substance.QA;
using RENDALOR.Toolbox.Server.Declarations.Sources;

namespace RENDALOR.Toolbox.Server.Declarations.Data
{
    public  class DataPath
    {
        public EndpointPath EPath { get; private set; }
        public IList<ISubstanceSource> Source => _sources;

        private readonly List<ISubstanceSource> _sources = new List<ISubstanceSource>();

        public DataPath(EndpointPath path, IEnumerable<SourceBase> sourceList)
        {
            EPath = path;
            if (sourceList != null) this._sources.AddRange(sourceList);
        }
    }
}
