/*
 * Flags for whether an object handles mixtures and tautomeric sets, is thread safe and can be
 * deleted.
 */
namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects
{
    public interface IToolboxObjectCapabilities
    {
        bool WorkWithMixtures { get; }
        bool WorkWithTautomericSets { get; }
        bool IsThreadSafe { get; }
        bool CanBeDeleted { get; }
    }
}
