/*
 * Converts between a data point query, which keeps a folder path as a tree of nodes plus text and
 * numeric descriptors, and an ordered designation made of a rigid path, a description and a list
 * of endpoint names. ToDataMatrixPosition walks the query's first tree branch with GetHardPath,
 * then GetSoftPath folds the text and numeric descriptors into a description, extending the
 * endpoint list that the first step filled. ToDataPointQuery goes the other way, rebuilding a
 * single-branch tree with endpoint and source leaves. The qualifier maps translate comparison
 * kinds in each direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Queries.Definitions;
using RENDALOR.Queries.Definitions.DataQuery;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Helper;
using Toolbox.General.Metadata;

namespace Toolbox.General.Extensions
{
    public static class DataPointQueryExtensions
    {
        /// <summary>
        /// Maps each query qualifier to the same-named data qualifier, except LowerOrEqual, which
        /// becomes LessOrEqual; a value outside the nine listed cases throws.
        /// </summary>
        private static DataQualifier ToDataQualifier(DataQuery.QualifierType type)
        {
            switch (type)
            {
                case DataQuery.QualifierType.None:
                    return DataQualifier.None;

                case DataQuery.QualifierType.Equal:
                    return DataQualifier.Equal;

                case DataQuery.QualifierType.Lower:
                    return DataQualifier.Lower;

                case DataQuery.QualifierType.LowerOrEqual:
                    return DataQualifier.LessOrEqual;

                case DataQuery.QualifierType.Greater:
                    return DataQualifier.Greater;

                case DataQuery.QualifierType.GreaterOrEqual:
                    return DataQualifier.GreaterOrEqual;

                case DataQuery.QualifierType.NotEqual:
                    return DataQualifier.NotEqual;

                case DataQuery.QualifierType.Circa:
                    return DataQualifier.Circa;

                case DataQuery.QualifierType.ClosedRange:
                    return DataQualifier.ClosedRange;

                default:
                    throw new InvalidOperationException("Unexpected QualifierType value");
            }
        }

        /// <summary>
        /// Reverse of ToDataQualifier, used when values are written back into a query, so a
        /// qualifier passed through both maps comes back unchanged.
        /// </summary>
        public static DataQuery.QualifierType ToQualifierType(DataQualifier type)
        {
            switch (type)
            {
                case DataQualifier.None:
                    return DataQuery.QualifierType.None;

                case DataQualifier.Equal:
                    return DataQuery.QualifierType.Equal;

                case DataQualifier.LessOrEqual:
                    return DataQuery.QualifierType.LowerOrEqual;

                case DataQualifier.Lower:
                    return DataQuery.QualifierType.Lower;

                case DataQualifier.Greater:
                    return DataQuery.QualifierType.Greater;

                case DataQualifier.GreaterOrEqual:
                    return DataQuery.QualifierType.GreaterOrEqual;

                case DataQualifier.NotEqual:
                    return DataQuery.QualifierType.NotEqual;

                case DataQualifier.Circa:
                    return DataQuery.QualifierType.Circa;

                case DataQualifier.ClosedRange:
                    return DataQuery.QualifierType.ClosedRange;

                default:
                    throw new InvalidOperationException("Unexpected QualifierType value");
            }
        }

        /// <summary>
        /// Expects endpointNames already filled by GetHardPath. It appends the labels of any text
        /// metadata named as the endpoint category, then stores the whole list as one string entry
        /// under that category, so endpoint names from the tree and from text filters end up
        /// together. Other text metadata is copied by label.
        /// </summary>
        private static Description GetSoftPath(DataPointQuery query, List<string> endpointNames)
        {
            var metadata = new Description();
            foreach (var meta in query.TextMetadata)
            {
                // Entries with no values are skipped, so they add neither metadata nor endpoint
                // names.
                if (!meta.Values.Any())
                    continue;

                if (meta.Name.Equals(ToolboxConsts.TreeNodeCategoryEndpoint, StringComparison.OrdinalIgnoreCase))
                    endpointNames.AddRange(meta.Values.Select(v => v.Label));
                else
                    metadata.AddStringMetaData(meta.Name, meta.Values.Select(v => v.Label));
            }

            metadata.AddStringMetaData(ToolboxConsts.TreeNodeCategoryEndpoint, endpointNames);

            foreach (var data in query.Descriptors)
            {
                var unitGroup = UnitOperations.FamilyGroup;

                // Each absent bound gives a null value with qualifier None; for example, a
                // descriptor with only a MaxValue of 5 and qualifier Lower yields mean null/None,
                // min null/None and max 5/Lower.
                var meanValue = data.Value.MeanValue?.Value;
                var meanQualifier = data.Value.MeanValue != null
                                        ? ToDataQualifier(data.Value.MeanValue.Qualifier)
                                        : DataQualifier.None;

                var minValue = data.Value.MinValue?.Value;
                var minQualifier = data.Value.MinValue != null
                                       ? ToDataQualifier(data.Value.MinValue.Qualifier)
                                       : DataQualifier.None;

                var maxValue = data.Value.MaxValue?.Value;
                var maxQualifier = data.Value.MaxValue != null
                                       ? ToDataQualifier(data.Value.MaxValue.Qualifier)
                                       : DataQualifier.None;
                // A missing unit is passed to the unit lookup as an empty string rather than null.
                string unitString = data.Value.Unit??string.Empty;

                var valueData = new ToolboxData(meanValue, meanQualifier, unitGroup.Unit(unitString), minValue, minQualifier, maxValue, maxQualifier);

                metadata.AddNumericalMetaData(data.Name, valueData);
            }

            return metadata;
        }

        /// <summary>
        /// Follows only the first child at each level, starting from the first root node, and
        /// collects names until it reaches a node that has an endpoint child. That node's name ends
        /// the path, and the names of all its children become the endpoint names. For example, Root
        /// &gt; Tox &gt; Acute, where Acute holds endpoints E1 and E2, gives the path Root, Tox,
        /// Acute and the endpoints E1, E2.
        /// </summary>
        private static RigidPath GetHardPath(DataPointQuery query, out List<string> endpointNames)
        {
            endpointNames = new List<string>();
            var hardPath = new List<string>();
            if (!query.DataPath.Any())
                return new RigidPath(hardPath);

            var current = query.DataPath[0];
            // All is true for an empty child list, so a leaf enters the loop, is added, and
            // returns through the check below with no endpoint names.
            while (current.Children.All(x => x.GetType() != typeof(EndpointTreeNode)))
            {
                hardPath.Add(current.Name);
                if (!current.Children.Any())
                    return new RigidPath(hardPath);

                current = current.Children[0];
            }

            hardPath.Add(current.Name);
            // Every child of the stopping node is taken, including any that are not endpoint
            // nodes.
            foreach (var path in current.Children)
                endpointNames.Add(path.Name);

            return new RigidPath(hardPath);
        }

        public static DesignationOrdered ToDataMatrixPosition(this DataPointQuery query)
        {
            List<string> named;
            // The hard path must be built first because it creates the endpoint list that
            // GetSoftPath extends.
            RigidPath hard = GetHardPath(query, out named);
            Description desc = GetSoftPath(query, named);

            return new DesignationOrdered(hard, desc, named);
        }

        /// <summary>
        /// A multi-value entry yields one Equal item per value; any other entry yields a single
        /// Equal item from its Value.
        /// </summary>
        private static TextQuery CreateTextQuery(IStringMetaData meta)
        {
            var returnEntity = new TextQuery(meta.Name);
            if (meta is IMultiValueStringMetaData multiStringMeta)
            {
                foreach (string queryValue in multiStringMeta.Values)
                {
                    var qItem = new TextQueryItem(queryValue, StringQualifierType.Equal);
                    returnEntity.AddValue(qItem);

                }
            }
            else
                returnEntity.AddValue(new TextQueryItem(meta.Value, StringQualifierType.Equal));

            return returnEntity;
        }

        /// <summary>
        /// Builds a query whose DataPath holds one root node, with the rigid path laid out as a
        /// single chain of children. Endpoint-category string metadata becomes endpoint nodes under
        /// the last path node, and each endpoint gets one database node per source when sources is
        /// given. Other string metadata becomes text queries, and numeric metadata becomes
        /// parameter queries.
        /// </summary>
        public static DataPointQuery ToDataPointQuery(this IDesignation position, bool ignoreAdditionalMetadata = true, IEnumerable<string> sources = null)
        {
            var returnQuery = new DataPointQuery();

            PathTreeNode lastPathNode = null;
            List<PathTreeNode> folderNodes = new List<PathTreeNode>();
            foreach (string pathNodeName in position.RigidPath)
            {
                var currentNode = new EndpointPathTreeNode(pathNodeName);
                // Only the first path name is stored as a root; every later name is attached under
                // the previous node, so a path A, B, C becomes A > B > C.
                if (lastPathNode == null)
                {
                    lastPathNode = currentNode;
                    folderNodes.Add(lastPathNode);
                }
                else
                {
                    lastPathNode.Children.Add(currentNode);
                }


                lastPathNode = currentNode;
            }

            returnQuery.DataPath = folderNodes;

            foreach (var stringMetadata in position.Description.StringDescription.Values)
            {
                // Because && binds tighter than ||, an entry is skipped in two cases. The first is
                // when additional metadata is ignored and the entry is neither multi-value nor
                // exactly MetaDText. The second, whatever the flag, is when its single value
                // starts with "undefined" in any letter case.
                if (ignoreAdditionalMetadata &&
                    !(stringMetadata is IMultiValueStringMetaData) &&
                    stringMetadata.GetType() != typeof(MetaDText) ||
                    stringMetadata.Value != null && stringMetadata.Value.StartsWith("undefined", StringComparison.OrdinalIgnoreCase))
                    continue;

                if (stringMetadata.Name.Equals(ToolboxConsts.TreeNodeCategoryEndpoint, StringComparison.OrdinalIgnoreCase))
                {
                    if (stringMetadata is IMultiValueStringMetaData multiStringMeta)
                    {
                        foreach (string multiValue in multiStringMeta.Values)
                        {
                            var endpointNode = new EndpointTreeNode(multiValue);
                            lastPathNode.Children.Add(endpointNode);

                            if (sources != null)
                            {
                                AddSources(endpointNode);
                            }

                        }
                    }
                    else
                    {
                        var endpointNode = new EndpointTreeNode(stringMetadata.Value);
                        lastPathNode.Children.Add(endpointNode);

                        if (sources != null)
                        {
                            AddSources(endpointNode);
                        }

                    }

                }
                else
                {
                    var textQuery = CreateTextQuery(stringMetadata);
                    returnQuery.TextMetadata.Add(textQuery);
                }

            }

            foreach (IDataMetaData meta in position.Description.ValueDescription.Values)
            {
                var valueQuery = new ExperimentalValueQuery();
                // Min and max keep their own qualifiers, translated by ToQualifierType; the own
                // value is always sent as the mean with an Equal qualifier.
                if (meta.MinValue != null)
                    valueQuery.MinValue = new ValueQueryDefinition(ToQualifierType(meta.MinQualifier), meta.MinValue.Value);
                if (meta.MaxValue != null)
                    valueQuery.MaxValue = new ValueQueryDefinition(ToQualifierType(meta.MaxQualifier), meta.MaxValue.Value);
                if (meta.OwnValue != null)
                    valueQuery.MeanValue = new ValueQueryDefinition(DataQuery.QualifierType.Equal, meta.OwnValue.Value);
                // The unit is set only when present, so a unitless value leaves the query's unit
                // at its default.
                if(meta.Unit!=null)
                    valueQuery.Unit = meta.Unit.FullString;

                var parameterQuery = new ParameterQuery(meta.Name)
                {
                    Value = valueQuery
                };

                returnQuery.Descriptors.Add(parameterQuery);
            }

            // Local function that captures sources; it is called only after the null checks above.
            void AddSources(EndpointTreeNode endpointNode)
            {
                foreach (string source in sources)
                {
                    endpointNode.Children.Add(new DatabaseTreeNode(source));
                }
            }

            return returnQuery;
        }
    }
}
