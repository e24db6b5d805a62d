/*
 * Declares IChemPair lookups on top of ITBRepository. It lists pairs, optionally by source, and
 * searches them by int cas, by SMILES string or by name.
 */
using RENDALOR.Toolbox.Server.Declarations.Substance;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IPairRepository : ITBRepository<IChemPair>
    {
        /// <summary>
        /// A call with no arguments binds to the parameterless GetAll, not to this params form.
        /// </summary>
        IEnumerable<IChemPair> GetAll(params Source[] source);
        IEnumerable<IChemPair> GetByCas(int cas);
        IEnumerable<IChemPair> GetBySMILES(string smiles);
        /// <summary>
        /// The four name searches differ only in match mode: exact, starting with, containing or
        /// ending with.
        /// </summary>
        IEnumerable<IChemPair> GetByNameExact(string name);
        IEnumerable<IChemPair> GetByNameStartingWith(string name);
        IEnumerable<IChemPair> GetByNameContaining(string name);
        IEnumerable<IChemPair> GetByNameEndsWith(string name);
        IEnumerable<IChemPair> GetAll();
        }
}
