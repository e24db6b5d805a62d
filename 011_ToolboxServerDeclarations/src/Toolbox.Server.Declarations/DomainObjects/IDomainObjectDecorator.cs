using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Profiling;
namespace RENDALOR.Toolbox.Server.Declarations.DomainObjects
{
    /// <summary>
    /// Interface that all object sources that wish to perform object decoration must fulfill
    /// </summary>
    public interface IDomainObjectDecorator
    {
        /// <summary>
        /// Turns a client-level profiler into its domain counterpart, which carries the server-side
        /// operations.
        /// </summary>
        IDomainToolboxProfiler Profiler(IToolboxProfiler profiler);
    }
}
