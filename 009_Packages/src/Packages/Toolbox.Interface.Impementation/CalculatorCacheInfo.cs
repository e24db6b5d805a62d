using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Calculators;
using RENDALOR.UoM.Interfaces;

namespace RENDALOR.Toolbox
{
	/// <summary>
	/// Represents core data collected from an <see cref="IToolboxCachedCalculatorInfo"/> instance.
	/// </summary>
	public class CalculatorCacheInfo : IToolboxCachedCalculatorInfo
	{
		/// <inheritdoc />
		public IUnitInfo Unit { get; set; }

		/// <inheritdoc />
		public string Parameter { get; set; }

		/// <inheritdoc />
		public string Provider { get; set; }

		/// <inheritdoc />
		public System.Version Version { get; set; }
	}
}
