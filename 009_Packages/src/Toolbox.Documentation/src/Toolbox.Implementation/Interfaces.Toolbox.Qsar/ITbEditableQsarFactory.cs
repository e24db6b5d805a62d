using System.Collections.Generic;
using Toolbox.Docking.Api.Control;
using Toolbox.General.Objects.Qsars;

namespace RENDALOR.Toolbox.Qsars
{
    /// <summary>
    /// Methods for making a QMRF
    /// </summary>
    public interface ITbEditableQsarFactory
    {
        /// <summary>
        /// Training set file source
        /// </summary>
        /// <param name="task">Work task with service invoker</param>
        string GetTrainingSetFileSource(ITbWorkTask task);

        /// <summary>
        /// Test set file source
        /// </summary>
        /// <param name="task">Work task with service invoker</param>
        string GetTestSetFileSource(ITbWorkTask task);

        /// <summary>
        /// Qmrf data that can be updated and access
        /// </summary>
        IToolboxQmrfData QmrfData { get; }

        /// <summary>
        /// Gets the prediction method associated with the QSAR factory.
        /// </summary>
        Interfaces.ToolboxObjects.Qsars.QsarPredictionMethod PredictionMethod { get; }

        string UrlLink { get; }

        string Equation { get; }

        string EquationCultureName { get; }

        /// <summary>
        /// Read-only, so callers cannot change the variable list through this interface.
        /// </summary>
        IReadOnlyList<string> CalculatorVariableNames { get; }
    }
}
