/*
 * Checks a work basket against a domain, returning a DomainStatus, and supplies a visualizer
 * string.
 */
using RENDALOR.Toolbox.Interfaces.Control;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects
{
    public interface IDomainProvider
    {
        DomainStatus CheckDomain(IWorkBasket target);

        string DomainVisualizer { get; }
    }
}
