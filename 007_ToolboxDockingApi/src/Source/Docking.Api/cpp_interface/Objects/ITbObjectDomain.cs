/*
 * Checks a basket against an object's applicability domain and returns a TbDomainStatus.
 */
using Toolbox.Docking.Api.Control;

namespace Toolbox.Docking.Api.Objects
{
    public interface ITbObjectDomain
    {
        TbDomainStatus CheckDomain(ITbBasket basket);
    }

}
