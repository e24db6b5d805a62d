namespace Toolbox.Docking.Api.Objects
{
    /// <summary>
    /// Allows explaining domain assessment when client ask decision.
    /// </summary>
    public interface ITbObjectFactoryDomain : ITbObjectFactory
    {
        /// <summary>
        /// Client-side explainer for domain assessment decisions.
        /// </summary>
        string ClientDomainExplainer { get;}
    }

}
