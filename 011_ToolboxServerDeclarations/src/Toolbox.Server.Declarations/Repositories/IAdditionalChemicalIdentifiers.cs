using System.Collections.Generic;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using RENDALOR.Toolbox.Server.Declarations.Substance;
using Toolbox.General.Substance.Id;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    using global::Toolbox.General.Substance;

    /// <summary>
    /// This interface uses InventorySubstance and CompoundName.INCHI to retrieve additional identifiers
    /// like CAS, EC_NUMBER, INCHIKEY and pass them to InventorySubstance via methods, which are not part of this interface
    /// (returning types are instances of InventorySubstance).
    /// </summary>
    public interface IAdditionalChemicalIdentifiers : ITBRepositoryBase
    {
        /// <summary>
        /// Loads additional identifiers and appends them to substance's before making it accessible
        /// </summary>
        /// <param name="substance"></param>
        void AddIdentifiers(InventorySubstance2 substance);

        /// <summary>
        /// Obatains additional identifiers by looking for InventorySubstance.SID in structure.
        /// </summary>
        /// <param name="substance"></param>
        /// <returns></returns>
        IDCollection GetIdentifiers(RegisteredSubstance substance);

        /// <summary>
        /// Batch form of GetIdentifiers, taking a list of registered substances and yielding a
        /// sequence of IDCollection.
        /// </summary>
        IEnumerable<IDCollection> GetIdentifiers(IReadOnlyList<RegisteredSubstance> substance);

        /// <summary>
        /// Works on the same input as AddIdentifiers but returns an int.
        /// </summary>
        int LoadIdentifiers(InventorySubstance2 substance);

        /// <summary>
        /// Parameterless overload that returns IdRecord items instead of IDCollection.
        /// </summary>
        IReadOnlyCollection<IdRecord> GetIdentifiers();
    }
}
