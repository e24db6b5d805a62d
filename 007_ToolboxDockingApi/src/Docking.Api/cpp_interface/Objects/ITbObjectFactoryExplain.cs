/*
 * Adds to a factory the name of a client explain module.
 */
namespace Toolbox.Docking.Api.Objects
{
    public interface ITbObjectFactoryExplain : ITbObjectFactory
    {
        string ClientExplainModule { get; }
    }

}
