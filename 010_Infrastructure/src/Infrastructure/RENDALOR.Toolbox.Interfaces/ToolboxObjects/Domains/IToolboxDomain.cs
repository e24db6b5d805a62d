using RENDALOR.Toolbox.Interfaces.Control;
using Toolbox.Docking.Api.Objects;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Domains
{
    /// <summary>
    /// CheckDomain returns TbDomainStatus, while IDomainProvider returns DomainStatus. The two
    /// interfaces are not interchangeable even though their members share names.
    /// </summary>
    public interface IToolboxDomain
    {
        /// <summary>
        /// Checks wether input chemical falls into the domain
        /// </summary>
        /// <param name="basket">Task with the user chemical</param>
        /// <returns>Domain results</returns>
        TbDomainStatus CheckDomain(IWorkBasket basket);

        /// <summary>
        /// Defines visualization model of the domain e.g. 3AZ (2) 32X.725 (1).
        /// </summary>
        /// <returns>Domain visualizer string</returns>
        string DomainVisualizer { get; }

        /// <summary>
        /// Returns additional explanation - passed to the Explain or DomainResults - when needed
        /// </summary>
        /// <param name="basket">basket with inner result</param>
        /// <returns>interpreted results for specific domain</returns>
        string GetExplanationPayload(IWorkBasket basket);
    }
}
