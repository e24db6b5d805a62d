/*
 * Supplies the name of a client view module for an object.
 */
namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects
{
    public interface IToolboxViewable
    {
        string ClientViewModule { get; }
    }
}
