/*
 * Copies a prediction result from another IToolboxPredictionData: the base data go through the
 * base constructor, and the private-data flag, validity and Id are read once from the source. Only
 * the private-data flag can change afterwards.
 */
using System;
using System.Runtime.Serialization;
using RENDALOR.UoM.Interfaces;

namespace Toolbox.General.Data
{
    /// <summary>
    /// Result of a prediction.
    /// </summary>
    [Serializable]
    public class ToolboxPredictionData : ToolboxData, IToolboxPredictionData
    {
        private bool _containsPrivateData;
        /// <summary>
        /// Marked optional so data serialized before this field existed still deserialize; the
        /// field is then left null.
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private bool? _isDataValid;
        private readonly int _id;

        public ToolboxPredictionData(IToolboxPredictionData other) : base(other)
        {
            _containsPrivateData = other.ContainsPrivateData;
            _isDataValid = other.IsValid();
            _id= other.Id;
        }

        #region IToolboxPredictionData Members

        public bool ContainsPrivateData
        {
            get { return _containsPrivateData; }
            set { _containsPrivateData = value; }
        }

        public int Id => _id;

        #endregion
    }
}
