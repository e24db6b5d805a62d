/*
 * Adapts a plugin calculator to the docking API calculator interface, converting each result to
 * docking scalar data.
 */
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.Extensions;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Calculators;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.Objects.Calculator;

namespace RENDALOR.Toolbox
{
	/// <summary>
	/// Adapts an <see cref="IToolboxCalculator"/> to a <see cref="ITbCalculator"/> implementation.
	/// </summary>
	public class ToolboxCalculatorToTbCalculator 
		: ITbCalculator
	{
		private IToolboxCalculator _calculator;

		public ToolboxCalculatorToTbCalculator(IToolboxCalculator calculator)
		{
			_calculator = calculator;
		}

		public TbScalarData Calculate(ITbBasket target)
		{
			// A basket that is not an IWorkBasket reaches the calculator as null.
			return (_calculator.Calculate(target as IWorkBasket)).ToScalarData();
		}

		public IToolboxCalculator Origin => _calculator;

		/// <summary>
		/// Nothing is released here, and the wrapped calculator is not disposed.
		/// </summary>
		public void Dispose()
		{
			
		}
	}
}
