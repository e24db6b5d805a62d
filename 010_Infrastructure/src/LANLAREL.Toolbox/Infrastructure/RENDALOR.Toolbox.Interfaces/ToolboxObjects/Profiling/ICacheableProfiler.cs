/*
 * Profiler that also exposes an integer Hash value.
 */
namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Profiling
{
    public interface ICacheableProfiler : IToolboxProfiler
    {
        int Hash { get; }
    }
}
