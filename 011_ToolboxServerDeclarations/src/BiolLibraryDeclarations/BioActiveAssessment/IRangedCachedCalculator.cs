using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Calculators;

namespace RENDALOR.Toolbox.Server.Declarations
{
  /// <summary>
  /// Cached calculator whose results are ranges (lists of values), read back from the cache as data.
  /// </summary>
  /// <seealso cref="IToolboxRangeCalculator" />
  public interface IRangedCachedCalculator : ICachedCalculator
  {
  }
}
