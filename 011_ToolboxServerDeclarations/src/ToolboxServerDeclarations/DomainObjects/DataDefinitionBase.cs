/*
 * Base for data definitions: adds a stereo mode, a data query, and lists of text and parameter
 * queries to a DataPath.
 */
using System.Collections.Generic;
using Toolbox.General;
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.Toolbox.Server.Declarations.Sources;

namespace RENDALOR.Toolbox.Server.Declarations.Data
{
    public  abstract class DataDefinitionBase: DataPath
    {
        #region properties

        public StereoMode Mode { get; protected set; }
        /// <summary>
        /// Returns the live list, so callers add text queries through it; Descriptors works the
        /// same way.
        /// </summary>
        public IList<TextQuery> TextualMetadata => this.TextMetadata;

        public IList<ParameterQuery> Descriptors => this.DescriptorList;

        public ExperimentalDataQuery DataPoint { get; set; }
        protected readonly List<TextQuery> TextMetadata = new List<TextQuery>();
        protected readonly List<ParameterQuery> DescriptorList = new List<ParameterQuery>();
        #endregion

        protected DataDefinitionBase(EndpointPath path, IEnumerable<Source> sourceList, StereoMode mode):base(path, sourceList)
        {
            Mode = mode;
        }
    }
}
