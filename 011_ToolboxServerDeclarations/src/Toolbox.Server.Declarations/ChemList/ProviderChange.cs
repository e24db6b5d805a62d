/*
 * Marks a provider as Added (zero, the default) or Removed (one).
 */
namespace RENDALOR.Toolbox.Server.Declarations.ChemList
{
    public enum ProviderChange
    { Added, Removed }
}
