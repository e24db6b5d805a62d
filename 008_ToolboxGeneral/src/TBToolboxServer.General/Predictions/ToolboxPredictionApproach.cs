using System;

namespace Toolbox.General.Predictions
{
    /// <summary>
    /// Main approaches for performing a prediction within the toolbox
    /// </summary>
    [Serializable]
    public enum ToolboxPredictionApproach
    {   
        /// <summary>
        /// Using generalized allocation of data among different chemicals, such as read across or SSD
        /// </summary>
        ReadAcross,    
        /// <summary>
        /// A simple trend analysis, such as QMRF 4.4 like analysis
        /// </summary>
        TrendAnalysis,    
        /// <summary>
        /// Standard QSARs and QSPRs
        /// </summary>
        RegressionQsar,  
        /// <summary>
        /// External QSARs which adapted the toolbox API and data formats
        /// </summary>
        ExternalQsar,   
        /// <summary>
        /// Independent acting mechanism. Mostly a multiplication of individual cumulative probabilities
        /// </summary>
        IndependentMoa,
        /// <summary>
        /// Simiar acting mechanism. Mostly a generalize cumulative probability estimation. 
        /// </summary>
        SimilarMoa
    }
}
