/*
 * Holds a QSAR prediction: the predicted data, its metadata, and descriptor values keyed by object
 * id.
 */
using System.Collections.Generic;
using Toolbox.Docking.Api.Data;

namespace Toolbox.Docking.Api.Objects.Qsar
{
    public interface ITbPrediction
    {
        TbData Value { get; }

        TbMetadata Metadata { get; }

        IReadOnlyDictionary<TbObjectId, TbData> XDescriptorsValues { get; }
    }
}
