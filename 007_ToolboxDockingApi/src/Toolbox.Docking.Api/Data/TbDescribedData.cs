using System;

namespace Toolbox.Docking.Api.Data
{
    /// <summary>
    /// Quantitative value with context of description for the case of predicted data.
    /// </summary>
    [Serializable]
    public sealed class TbDescribedData
    {
        /// <summary>
        /// A constructor of an immutable data class that for scalar predicted values has to be returned
        /// by .NET toolbox modules on demand of the C#PKI.NET framework.
        /// </summary>
        /// <param name="data">Predicted value (no hard SI unit constraints).</param>
        /// <param name="metadata">Predicted value prediction confidence statistics.</param>
        public TbDescribedData(TbData data, TbMetadata metadata)
        {
            // Both references are kept as given, with no copy and no null check, so Data and
            // Metadata may each be null.
            Data = data;
            Metadata = metadata;
        }

        /// <summary>
        /// Predicted value (no hard SI unit constraints).
        /// </summary>
        public TbData Data { get; }
        /// <summary>
        /// Description of the prediction (no constraints assumed by the framework).
        /// </summary>
        public TbMetadata Metadata { get; }
    }
}
