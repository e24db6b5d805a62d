using RENDALOR.Toolbox.Server.Declarations.Sources;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using System;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    /// <summary>
    /// Disposable, so each instance should be released after registration.
    /// </summary>
    public interface IInputCasSmilesRepository : IDisposable
    {
        /// <summary>
        /// Input method for cas smiles pairs -> returns registered pair
        /// </summary>
        RegisteredSubstance RegisterSubstance(InventorySubstance2 spair);

        /// <summary>
        /// Registers tautomers of pair to the database
        /// </summary>
        void Register(TautomerizedSubstance tsubstance);
    }

}
