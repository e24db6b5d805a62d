/*
 * Prediction made by a QSAR, adding its QSAR info, the calculation approach, an error message and
 * the prediction object from the docking API.
 */
using Toolbox.Docking.Api.Objects.Qsar;
using Toolbox.General.Objects;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Qsars;

namespace RENDALOR.Toolbox.Interfaces.Predictions
{
    public interface IToolboxQsarPrediction : IToolboxPrediction
    {
        IQsarToolboxObjectInfo QsarInfo { get; }
        string CalculationApproach { get; }
        string ErrorMessage { get; }
        /// <summary>
        /// The QSAR object itself is obtained through a task, while QsarInfo is a plain property.
        /// </summary>
        IToolboxQsar GetQsar(IToolboxTask tbTask);

        ITbPrediction ApiPrediction { get; }
    }
}
