/*
 * Declares a disposable listing of registered profiles as ProfileRegistationInfo and of their
 * ProfileCategories.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects.ProfileCache;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IRegisteredProfilesReposytory : IDisposable
    {
        IReadOnlyCollection<ProfileRegistationInfo> GetProfiles();
        IReadOnlyCollection<ProfileCategories> GetProfileCategorieses();
    }
}
