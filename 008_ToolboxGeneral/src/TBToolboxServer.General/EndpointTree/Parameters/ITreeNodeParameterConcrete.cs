using Toolbox.General.Objects;

namespace Toolbox.General.EndpointTree.Parameters
{
    /// <summary>
    /// Concrete implementation of <see cref="IToolboxCalculatorInfo"/>, which can be participate in <see cref="EndpointTreeNodeDirectory"/>
    /// </summary>
    public interface ITreeNodeParameterConcrete : ITreeNodeParameter
    {
        /// <summary>
        /// Instance of <see cref="IToolboxCalculatorInfo"/> for the concrete parameter
        /// </summary>
        IToolboxCalculatorInfo CalculatorInfo { get; }
    }
}
