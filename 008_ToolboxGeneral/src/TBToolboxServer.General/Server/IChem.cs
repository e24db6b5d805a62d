using System;

namespace Toolbox.General.Server
{
    /// <summary>
    /// Interface that represents internal structure which identify single chemical entity
    /// </summary>
    public interface IChem
    {
        /// <summary>
        /// Gets a GUID of chemical entity
        /// </summary>
        Guid Id { get; }
    }
}
