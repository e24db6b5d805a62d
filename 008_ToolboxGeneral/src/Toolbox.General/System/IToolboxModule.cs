namespace Toolbox.General.System
{
    /// <summary>
    /// Marks a toolbox module: an interface declared with a <see cref="Toolbox.General.Attributes.ToolboxModuleAttribute"/>
    /// whose implementations <see cref="Toolbox.General.Tools.ModuleScanner"/> loads into the container.
    /// </summary>
    public interface IToolboxModule
    {
    }
}
