/*
 * Equation QSAR with an intercept flag, an equation rendered at a given confidence level, and
 * parameter statistics for each descriptor.
 */
using Toolbox.Docking.Api.Objects;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Qsars
{
    public interface IToolboxRegressionQsar : IToolboxEquationQsar
    {
        bool UsesModelIntercept { get; }

        string GetEquation(double confidenceLevel);
        ParameterStatistics GetParameterStatistics(TbObjectId qsarDescriptor, double confidenceLevel);
    }
}
