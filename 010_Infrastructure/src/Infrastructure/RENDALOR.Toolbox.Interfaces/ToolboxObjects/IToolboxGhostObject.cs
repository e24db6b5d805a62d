namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects
{
    /// <summary>
    /// A toolbox object that is neither calculator, profiler, metaboliser, QSAR nor source (system objects, list helpers);
    /// the client sees it only through its plain object info.
    /// </summary>
    public interface IToolboxGhostObject : IToolboxObject
    {
    }
}
