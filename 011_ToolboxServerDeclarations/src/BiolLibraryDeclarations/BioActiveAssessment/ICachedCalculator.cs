using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Calculators;

namespace RENDALOR.Toolbox.Server.Declarations
{
  /// <summary>
  /// Interface that provide the capability to save cache
  /// </summary>
  /// <seealso cref="IToolboxCachedCalculatorInfo" />
  public interface ICachedCalculator : IToolboxCalculationCachePersitedInfo, IToolboxCachedCalculatorInfo
  {
    /// <summary>
    /// Persists the cache.
    /// </summary>
    void PersistCache();
  }
}
