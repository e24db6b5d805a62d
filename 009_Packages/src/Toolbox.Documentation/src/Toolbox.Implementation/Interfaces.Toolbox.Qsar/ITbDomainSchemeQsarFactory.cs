using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Qsars;
using Toolbox.Docking.Api.Objects;
using Toolbox.Docking.Api.Objects.Qsar;
using Toolbox.General.Objects.Qsars;
using Toolbox.General.Statistics;

namespace RENDALOR.Toolbox.Qsars
{
    /// <summary>
    /// Adds the ability to return a <see cref="string"/> explanation payload for a work basket.
    /// </summary>
    public interface ITbDomainSchemeQsarFactory
    {
        /// <summary>
        /// Gets a <see cref="string"/> explaining why information is included in another element.
        /// </summary>
        /// <param name="target">The basket that needs the explanation.</param>
        string GetExplanationPayload(IWorkBasket target);
    }
}
