/*
 * Converts between a DataPointQuery and a Designation in both directions. ToDataMatrixPosition
 * walks the query's node tree to get a rigid path and endpoint names, then folds text metadata,
 * endpoints and numeric parameter descriptors into a Description. ToDataPointQuery rebuilds a node
 * chain from the rigid path, hangs endpoint nodes under its deepest node and turns the remaining
 * metadata and values back into text and parameter queries. Two private switch maps translate
 * qualifier enums and must be kept in step with each other.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Queries.Definitions.DataQuery;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Helper;
using Toolbox.General.Metadata;
using RENDALOR.UoM.Interfaces;
using ValueDefinition = RENDALOR.Queries.Definitions.DataQuery.ValueDefinition;

#endregion Imports

namespace Toolbox.General.Extensions
{
    public static class DataPointQueryExtensions
    {
        /// <summary>
        /// One-to-one map from query qualifiers to data qualifiers; LowerOrEqual maps to
        /// LessOrEqual, and any value not listed throws InvalidOperationException.
        /// </summary>
        private static DataQualifier ToDataQualifier(QualifierType type)
        {
            switch (type)
            {
                case QualifierType.None:
                    return DataQualifier.None;
                case QualifierType.Equal:
                    return DataQualifier.Equal;
                case QualifierType.Lower:
                    return DataQualifier.Lower;
                case QualifierType.LowerOrEqual:
                    return DataQualifier.LessOrEqual;
                case QualifierType.Greater:
                    return DataQualifier.Greater;
                case QualifierType.GreaterOrEqual:
                    return DataQualifier.GreaterOrEqual;
                case QualifierType.NotEqual:
                    return DataQualifier.NotEqual;
                case QualifierType.Circa:
                    return DataQualifier.Circa;
                case QualifierType.ClosedRange:
                    return DataQualifier.ClosedRange;
                default:
                    throw new InvalidOperationException("Unexpected QualifierType value");

            }
        }

        /// <summary>
        /// Inverse of ToDataQualifier; a DataQualifier with no case here throws at conversion time.
        /// </summary>
        private static QualifierType ToQualifierType(DataQualifier type)
        {
            switch (type)
            {
                case DataQualifier.None:
                    return QualifierType.None;
                case DataQualifier.Equal:
                    return QualifierType.Equal;
                case DataQualifier.LessOrEqual:
                    return QualifierType.LowerOrEqual;
                case DataQualifier.Lower:
                    return QualifierType.Lower;
                case DataQualifier.Greater:
                    return QualifierType.Greater;
                case DataQualifier.GreaterOrEqual:
                    return QualifierType.GreaterOrEqual;
                case DataQualifier.NotEqual:
                    return QualifierType.NotEqual;
                case DataQualifier.Circa:
                    return QualifierType.Circa;
                case DataQualifier.ClosedRange:
                    return QualifierType.ClosedRange;
                default:
                    throw new InvalidOperationException("Unexpected QualifierType value");

            }
        }


        /// <summary>
        /// Builds the description half of a designation. endpointNames arrives holding the names
        /// GetHardPath found and is extended in place with labels from endpoint-category text
        /// metadata, so it must be the list that method produced.
        /// </summary>
        private static Description GetSoftPath(DataPointQuery query, List<string> endpointNames)
        {
            var path = new Description();

            foreach (var textMetadata in query.TextMetadata)
            {
                // Text metadata with no values is skipped entirely, so it adds neither metadata
                // nor endpoints.
                if (!textMetadata.Values.Any()) continue;

                if (!textMetadata.Name.Equals(ToolboxConsts.TreeNodeCategoryEndpoint, StringComparison.InvariantCultureIgnoreCase))
                {
                    path.AddStringMetaData(textMetadata.Name, textMetadata.Values.Select(v => v.Label));
                    
                }
                else endpointNames.AddRange(textMetadata.Values.Select(v => v.Label));
            }


            //Endpoints
            path.AddStringMetaData(ToolboxConsts.TreeNodeCategoryEndpoint, endpointNames);

            //Parameter descriptions
            foreach (var parameterQuery in query.Descriptors)
            {
                var selectedFamily = UnitOperations.FamilyGroup;

                // Each of mean, min and max is optional: an absent one becomes a null value with
                // qualifier None, e.g. a query with only MinValue Greater 5 yields min 5 with
                // Greater and null mean and max.
                var meanValue =
                    parameterQuery.Value.MeanValue == null
                        ? (double?)null
                        : parameterQuery.Value.MeanValue.Value;

                var meanQualifier =
                    parameterQuery.Value.MeanValue == null
                        ? DataQualifier.None
                        : ToDataQualifier(parameterQuery.Value.MeanValue.Qualifier);

                var minValue =
                    parameterQuery.Value.MinValue == null
                        ? (double?)null
                        : parameterQuery.Value.MinValue.Value;

                var minQualifier =
                    parameterQuery.Value.MinValue == null
                        ? DataQualifier.None
                        : ToDataQualifier(parameterQuery.Value.MinValue.Qualifier);

                var maxValue =
                    parameterQuery.Value.MaxValue == null
                        ? (double?)null
                        : parameterQuery.Value.MaxValue.Value;

                var maxQualifier =
                    parameterQuery.Value.MaxValue == null
                        ? DataQualifier.None
                        : ToDataQualifier(parameterQuery.Value.MaxValue.Qualifier);

                var unitName = parameterQuery.Value.Unit ?? String.Empty;

                var dataPoint = new ToolboxData(meanValue, meanQualifier, selectedFamily.Unit(unitName), minValue, minQualifier, maxValue, maxQualifier);

                path.AddNumericalMetaData(parameterQuery.Name, dataPoint);
            }

            return path;
        }

        /// <summary>
        /// Derives the rigid path from the query's node tree and returns, through endpointNames,
        /// the names of the nodes under the last path node.
        /// </summary>
        private static RigidPath GetHardPath(DataPointQuery query, out List<string> endpointNames)
        {
            endpointNames = new List<string>();
            var endpointPath = new List<string>();

            // An empty DataPath gives an empty path and no endpoint names.
            if (!query.DataPath.Any()) return new RigidPath(endpointPath);

            // Only the first root is followed; any other roots in DataPath are ignored.
            var root = query.DataPath[0];

            // Descends through first children while no child is exactly an EndpointTreeNode
            // (subclasses do not count); a node with no children also satisfies All, is added, and
            // ends the walk with no endpoints. Example: A with child B, and B with
            // EndpointTreeNode children E1 and E2, gives path A#B and endpoint names E1, E2.
            while (root.Children.All(x => x.GetType() != typeof(EndpointTreeNode)))
            {
                endpointPath.Add(root.Name);

                if (!root.Children.Any())
                {
                    return new RigidPath(endpointPath);
                }

                root = root.Children[0];
            }
            //Hard Metadata
            endpointPath.Add(root.Name);

            //endpoints
            foreach (var child in root.Children)
            {
                // Every child of the stopping node is taken as an endpoint, including children
                // that are not EndpointTreeNode.
                endpointNames.Add(child.Name);
            }


            return new RigidPath(endpointPath);
        }

        /// <summary>
        /// Order matters: GetHardPath must run first, because GetSoftPath appends to the endpoint
        /// list it fills and writes the endpoint metadata from the combined list.
        /// </summary>
        public static Designation ToDataMatrixPosition(this DataPointQuery query)
        {
            var rigidPath = GetHardPath(query, out var endpointNames);

            var description = GetSoftPath(query, endpointNames);

            // The RigidPath is passed as a node sequence, so its nodes are copied without further
            // unification.
            var designation = new Designation(rigidPath, description);

            return designation;
        }

        /// <summary>
        /// Multi-value metadata yields one Equal item per value; any other metadata yields a single
        /// Equal item from its Value.
        /// </summary>
        private static TextQuery CreateTextQuery(IStringMetaData meta)
        {
            var textQuery = new TextQuery(meta.Name);
            if (meta is IMultiValueStringMetaData multiValueMeta)
            {
                foreach (var value in multiValueMeta.Values)
                {
                    var textQueryItem = new TextQueryItem(value, StringQualifierType.Equal);
                    textQuery.AddValue(textQueryItem);
                }
            }
            else
            {
                textQuery.AddValue(new TextQueryItem(meta.Value, StringQualifierType.Equal));
            }

            return textQuery;
        }

        /// <summary>
        /// Rebuilds a query from a designation in the shape GetHardPath reads: the rigid path
        /// becomes a chain of EndpointPathTreeNode, endpoints become EndpointTreeNode children of
        /// the chain's deepest node, and when sources is given each endpoint gets one
        /// DatabaseTreeNode child per source.
        /// </summary>
        public static DataPointQuery ToDataPointQuery(this IDesignation position, bool ignoreAdditionalMetadata = true, IEnumerable<string> sources = null)
        {
            var query = new DataPointQuery();
            PathTreeNode lastChild = null;

            var dataPath = new List<PathTreeNode>();
            foreach (var node in position.RigidPath)
            {
                var newEndpoint = new EndpointPathTreeNode(node);
                // The first node is the only entry in DataPath, and each later node is attached as
                // the single child of the previous one, so lastChild ends at the deepest node.
                if (lastChild == null)
                {
                    lastChild = newEndpoint;
                    dataPath.Add(lastChild);
                }
                else
                {
                    lastChild.Children.Add(newEndpoint);
                }

                lastChild = newEndpoint;
            }

            query.DataPath = dataPath;

            //Metadata
            foreach (var meta in position.Description.StringDescription.Values)
            {
                // With the default ignoreAdditionalMetadata, only multi-value metadata and
                // metadata of exact type MetaDText are converted; everything else is dropped.
                if (ignoreAdditionalMetadata)
                {
                    if (!(meta is IMultiValueStringMetaData) && meta.GetType() != typeof(MetaDText))
                    {
                        continue;
                    }
                }

                // Entries whose Value starts with "undefined", in any case, are skipped.
                if (meta.Value != null && meta.Value.StartsWith("undefined", StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                // Endpoint-category metadata becomes tree nodes instead of a text query, so
                // endpoints round-trip through the tree rather than through TextMetadata.
                if (meta.Name.Equals(ToolboxConsts.TreeNodeCategoryEndpoint, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (meta is IMultiValueStringMetaData multiMeta)
                    {
                        foreach (var endpoint in multiMeta.Values)
                        {
                            var endpointNode = new EndpointTreeNode(endpoint);

                            lastChild.Children.Add(endpointNode);

                            if (sources != null)
                                AddSource(endpointNode);
                        }
                    }
                    else
                    {
                        var endpointNode = new EndpointTreeNode(meta.Value);
                        lastChild.Children.Add(endpointNode);

                        if (sources != null)
                            AddSource(endpointNode);
                    }
                }
                else
                {
                    var textQuery = CreateTextQuery(meta);
                    query.TextMetadata.Add(textQuery);
                }
            }


            //Values
            foreach (var value in position.Description.ValueDescription.Values)
            {
                // Each value description becomes one ParameterQuery named after it; min and max
                // keep their own qualifiers, while the value itself is always sent as an Equal
                // mean, and the unit is passed as its FullString only when present.
                var valueQuery = new ExperimentalValueQuery();

                if (value.MinValue.HasValue)
                    valueQuery.MinValue = new ValueQueryDefinition(ToQualifierType(value.MinQualifier), value.MinValue.Value);
                if (value.MaxValue.HasValue)
                    valueQuery.MaxValue = new ValueQueryDefinition(ToQualifierType(value.MaxQualifier), value.MaxValue.Value);
                if (value.OwnValue.HasValue)
                    valueQuery.MeanValue = new ValueQueryDefinition(QualifierType.Equal, value.OwnValue.Value);
                if (value.Unit != null)
                    valueQuery.Unit = value.Unit.FullString;

                var paramQuery = new ParameterQuery(value.Name) {Value = valueQuery};

                query.Descriptors.Add(paramQuery);
            }

            return query;

            // Local function that captures sources; it is called only when sources is non-null and
            // enumerates sources once for each endpoint.
            void AddSource(EndpointTreeNode endpointNode)
            {
                foreach (var source in sources)
                {
                    endpointNode.Children.Add(new DatabaseTreeNode(source));
                }
            }
        }
    }
}
