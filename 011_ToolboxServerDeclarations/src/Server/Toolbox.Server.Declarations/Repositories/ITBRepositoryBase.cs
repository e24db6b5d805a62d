using System;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    /// <summary>
    /// Base of the repositories; a repository holds a connection, so callers dispose of it when done.
    /// </summary>
    public interface ITBRepositoryBase : IDisposable
    {
    }
}
