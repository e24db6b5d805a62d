/*
 * Declares disposable queries that describe stored data by endpoint path. They return sources,
 * path trees, endpoint and metadata names, metadata text values and unit families found under
 * given paths, plus HasDataFor and UpdateStatistic for a Database. Overloads that take
 * PathTreeNode or EndpointPath sequences also require a StructureMap IContainer, while the
 * DataEndpointPath overloads take none. Every list result is an IReadOnlyList.
 */
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.Toolbox.Server.Declarations.Data;
using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using RENDALOR.UoM.Interfaces;
using StructureMap;
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IDatabaseStatisticsRepository : IDisposable
    {
        /// <summary>
        /// The path comes in as a string sequence, and the endpoint is a separate string.
        /// </summary>
        IReadOnlyList<RegisteredSource> GetSources(IEnumerable<string> epath, string endpoint, IContainer container);
        IReadOnlyList<PathTreeNode> GetPathTree();
        /// <summary>
        /// Returns IPathTreeNode, whereas both GetPathTree overloads return concrete PathTreeNode
        /// lists.
        /// </summary>
        IReadOnlyList<IPathTreeNode> GetPredefinedEndpointTree();
        /// <summary>
        /// This overload restricts the tree to the given substance sources; the parameterless form
        /// takes no filter.
        /// </summary>
        IReadOnlyList<PathTreeNode> GetPathTree(IEnumerable<ISubstanceSource> sourceList);

        IReadOnlyList<string> GetMetaDescriptorNames(DataEndpointPath epath);
        /// <summary>
        /// The PathTreeNode and EndpointPath overloads of GetMetaDescriptorNames and
        /// GetMetaTextNames need the container; the DataEndpointPath ones do not.
        /// </summary>
        IReadOnlyList<string> GetMetaDescriptorNames(IEnumerable<PathTreeNode> epath, IContainer container);
        IReadOnlyList<string> GetMetaDescriptorNames(IEnumerable<EndpointPath> epath, IContainer container);
        IReadOnlyList<string> GetEndpointNames(IEnumerable<string> epath, IContainer container);

        IReadOnlyList<string> GetMetaTextValues(DataEndpointPath epath, string metaname);
        IReadOnlyList<string> GetMetaTextValues(IEnumerable<PathTreeNode> epath, IContainer container, string metaname);

        IReadOnlyList<string> GetMetaTextNames(DataEndpointPath epath);
        IReadOnlyList<string> GetMetaTextNames(IEnumerable<PathTreeNode> epath, IContainer container);
        IReadOnlyList<string> GetMetaTextNames(IEnumerable<EndpointPath> epath, IContainer container);

        IReadOnlyList<IUnitFamily> GetUnitFamilies(IEnumerable<PathTreeNode> datapathsIDs, IContainer container);

        IReadOnlyList<IUnitFamily> GetRelatedScales(IEnumerable<PathTreeNode> epath, IContainer container);
        /// <summary>
        /// Narrows the unit families to one named descriptor under the given paths.
        /// </summary>
        IReadOnlyList<IUnitFamily> GetDescriptorUnitFamilies(IEnumerable<PathTreeNode> epath, string descriptorName, IContainer container);
        bool HasDataFor(Database db);
        /// <summary>
        /// HasDataFor needs only the Database, while UpdateStatistic also requires the container.
        /// </summary>
        void UpdateStatistic(Sources.Database db,IContainer container);

    }
}
