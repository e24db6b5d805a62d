/*
 * Serializable ITbPrediction holding a value, metadata and descriptor values, so a prediction can
 * leave the plug-in side by value. MarshaledQsar.Predict builds it from the plug-in's prediction
 * with the copying constructor.
 */
using System;
using System.Collections.Generic;
using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.Objects;
using Toolbox.Docking.Api.Objects.Qsar;

namespace Toolbox.AddIn.ScharedObjects.Qsar
{
    [Serializable]
    public class MarshaledPrediction : ITbPrediction
    {
        private TbData _value;
        private TbMetadata _metadata;
        private IReadOnlyDictionary<TbObjectId, TbData> _xDescriptorsValues;

        public TbData Value => _value;

        public TbMetadata Metadata => _metadata;

        public IReadOnlyDictionary<TbObjectId, TbData> XDescriptorsValues => _xDescriptorsValues;

        public MarshaledPrediction(TbData value, TbMetadata metadata, IReadOnlyDictionary<TbObjectId, TbData> xDescriptorsValues)
        {
            _value = value;
            _metadata = metadata;
            _xDescriptorsValues = xDescriptorsValues;
        }

        /// <summary>
        /// Reads the three properties once and keeps the descriptor dictionary as returned, without
        /// copying it entry by entry.
        /// </summary>
        public MarshaledPrediction(ITbPrediction prediction)
            : this(prediction.Value, prediction.Metadata, prediction.XDescriptorsValues)
        {
        }
    }
}
