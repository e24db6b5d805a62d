/*
 * Adds to a factory the name of a client view module.
 */
namespace Toolbox.Docking.Api.Objects
{
    public interface ITbObjectFactoryView : ITbObjectFactory
    {
        string ClientViewModule { get; }
    }
}
