using RENDALOR.Toolbox.Interfaces.Chemicals;
using Toolbox.General.ChemId;
using Toolbox.General.Substance;

namespace RENDALOR.Toolbox.Server.Declarations.Substance
{
    /// <summary>
    /// Registered chemical paired with its structure
    /// </summary>
    /// <seealso cref="ICasRegistred" />
    public interface IChemPair : ICasRegistred, IStructure, ITypedChemical
    {
        /// <summary>
        /// Nullable, so callers must handle a pair without an Id.
        /// </summary>
        int? Id { get; }
        IStructure Structure();
    }
}
