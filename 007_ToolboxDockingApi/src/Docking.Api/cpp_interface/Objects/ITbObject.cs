namespace Toolbox.Docking.Api.Objects
{
    /// <summary>
    /// Marker of every object a plug-in factory hands out (calculator, profiler, QSAR, metabolism).
    /// </summary>
    public interface ITbObject
    {
    }
}
