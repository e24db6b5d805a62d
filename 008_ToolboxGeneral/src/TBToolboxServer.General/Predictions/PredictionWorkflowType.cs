using System;

namespace Toolbox.General.Predictions
{
    /// <summary>
    /// The type of the prediction workflow
    /// </summary>
    [Serializable]
    public enum PredictionWorkflowType
    {       
        /// <summary>
        /// A completely automated workflow by the core applications, without any human interaction
        /// </summary>
        Default,
        /// <summary>
        /// An automated workflow with a human player interaction   
        /// </summary>
        Automated,
        /// <summary>
        /// A forward and closure workflow   
        /// </summary>
        Standard
    }
}
