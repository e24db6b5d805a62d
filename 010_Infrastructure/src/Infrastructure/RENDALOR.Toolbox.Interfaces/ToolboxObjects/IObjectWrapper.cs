/*
 * Gives access to the wrapped toolbox object through Origin.
 */
namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects
{
    public interface IObjectWrapper
    {
        IToolboxObject Origin { get; }
    }
}
