using System;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    /// <summary>
    /// Interface for maintaining both reading and writing uow
    /// </summary>
    public interface IUnitOfWork : IDisposable
    {
        /// <summary>
        /// Starts this instance.
        /// </summary>
        void Start();
        /// <summary>
        /// Saves this instance.
        /// </summary>
        void Save();
    }
}
