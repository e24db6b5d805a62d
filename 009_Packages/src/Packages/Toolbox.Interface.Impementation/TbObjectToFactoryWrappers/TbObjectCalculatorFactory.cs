/*
 * Exposes a wrapped calculator to the docking API as a calculator factory. It builds one adapter
 * in the constructor and hands that same adapter to every task.
 */
using Toolbox.Docking.Api.Objects.Calculator;
using Toolbox.Docking.Api.Units;
using Toolbox.Docking.Api.Control;
using RENDALOR.Toolbox.Interfaces.Extensions;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Calculators;

namespace RENDALOR.Toolbox.TbObjectToFactoryWrappers
{
	/// <summary>
	/// Wraps <see cref="IToolboxCalculator"/> object as a <see cref="ITbCalculatorFactory"/>.
	/// </summary>
	public class TbObjectCalculatorFactory 
		: TbObjectToFactoryAbstract, ITbCalculatorFactory
	{
		private readonly ToolboxCalculatorToTbCalculator _calculatorWrapper;

		public TbObjectCalculatorFactory(IToolboxCalculator calculator)
			: base(calculator)
		{
			_calculatorWrapper = new ToolboxCalculatorToTbCalculator(calculator);
			// The scale is computed once here from the calculator's unit, not on each read.
			ScaleDeclaration = _calculatorWrapper.Origin.Unit.ToScale();
		}

		public TbScale ScaleDeclaration { get; }

		public CalculatorFlags CalculatorFlags
		{
			get
			{
				// Flags are recomputed on each read. The experimental and 3D flags come from the
				// calculator's properties, and Cacheble comes from whether it implements
				// IToolboxCachebleCalculator.
				CalculatorFlags flags = 0;
				if (_calculatorWrapper.Origin.IsExperimental)
					flags |= CalculatorFlags.ExperimentalData;

				if (_calculatorWrapper.Origin.Is3D)
					flags |= CalculatorFlags.Is3D;

				if (_calculatorWrapper.Origin is IToolboxCachebleCalculator)
					flags |= CalculatorFlags.Cacheble;

				return flags;
			}
		}

		public ITbCalculator GetCalculator(ITbWorkTask task)
		{
			// The task is not used.
			return _calculatorWrapper;
		}
	}
}
