/*
 * Maps the domain DataQualifier to the query QualifierType with the same direction, such as
 * Greater to Higher or LowerThanMinimum to LowerExclRange. Undefined maps to Equal, and any other
 * value throws ArgumentOutOfRangeException.
 */
using System;
using Toolbox.General.Data;
using RENDALOR.Queries.Definitions.DataQuery;

namespace RENDALOR.Toolbox.Server.Declarations.Data.DataQueryHelpers
{
    public static class DomainQualifierToDataQueryQualifier
    {
        public static QualifierType ToQueryResultQualifier(this DataQualifier qualifier)
        {
            switch (qualifier)
            {
                case DataQualifier.Equal:
                    return QualifierType.Equal;
                case DataQualifier.Lower:
                    return QualifierType.Lower;
                case DataQualifier.LowerOrEqual:
                    return QualifierType.LowerEqual;
                case DataQualifier.Greater:
                    return QualifierType.Higher;
                case DataQualifier.GreaterOrEqual:
                    return QualifierType.HigherEqual;
                case DataQualifier.LowerThanMinimum:
                    return QualifierType.LowerExclRange;
                case DataQualifier.GreaterThanMaximum:
                    return QualifierType.HigherExclRange;
                case DataQualifier.Undefined:
                    return QualifierType.Equal;
                default:
                    throw new ArgumentOutOfRangeException(nameof(qualifier));
            }
        }
    }
}
