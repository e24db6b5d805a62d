/*
 * Adds a fixed, nullable MolWeight to a copied prediction result; DataValueTools.ConvertData uses
 * it for unit families that convert with an overriding MolWeight.
 */
using System;

namespace Toolbox.General.Data
{
    /// <summary>
    /// Result of a prediction with molWeight.
    /// </summary>
    [Serializable]
    public class ToolboxPredictionDataMw : ToolboxPredictionData, IDataWithMolWeight
    {
        public ToolboxPredictionDataMw(IToolboxPredictionData other, double? molWeight) : base(other)
        {
            MolWeight = molWeight;
        }

        #region IDataWithMolWeight Members

        public double? MolWeight { get; }

        #endregion
    }
}
