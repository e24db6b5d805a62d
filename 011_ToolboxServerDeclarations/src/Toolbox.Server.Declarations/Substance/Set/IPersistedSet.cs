using RENDALOR.Toolbox.Interfaces.Chemicals;
using Toolbox.General.Substance;

namespace RENDALOR.Toolbox.Server.Declarations.Substance.Set
{
    /// <summary>
    /// Interface designating a persisted (stored in a DB datasource) labeled set 
    /// </summary>
    /// <seealso cref="IStructure" />
    /// <seealso cref="ITypedChemical" />
    /// <seealso cref="IStructureSet" />
    public interface IPersistedSet : IStructureSet, IStructure, ITypedChemical
    {
        /// <summary>
        /// Hides an inherited Id member; nullable, so callers must handle a set without one.
        /// </summary>
        new int? Id { get; }
    }
}
