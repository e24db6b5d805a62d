/*
 * Combines a designation with a QSAR and exposes its descriptive data. This covers QMRF data, the
 * prediction method, a link, the equation and its culture name, and calculator variable names,
 * plus training and test set file sources that depend on the task.
 */
using System.Collections.Generic;
using Toolbox.General.EndpointTree;
using Toolbox.General.Objects.Qsars;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Qsars;
using RENDALOR.Toolbox.Interfaces.Control;

namespace RENDALOR.Toolbox.Server.Declarations.Qsars
{
    public interface IToolboxEditableQsar : IDesignation, IToolboxQsar
    {
        IToolboxQmrfData QmrfData { get; }
        QsarPredictionMethod PredictionMethod { get; }
        string UrlLink { get; }
        string Equation { get; }
        string EquationCultureName { get; }
        
        IReadOnlyList<string> CalculatorVariableNames { get; }
        

        string GetTrainingSetFileSource(IToolboxTask task);
        string GetTestSetFileSource(IToolboxTask task);
    }
}
