/*
 * Declares a cache of tautomer strings that are stored and read back per input SMILES string and
 * tautomerism version.
 */
using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface ITautomerismCache
    {
        ICollection<string> GetTautomers(string smiles, string tautomerismVersion);
        void AddTautomers(string smiles, string tautomerismVersion, ICollection<string> tautomers);
    }
}
