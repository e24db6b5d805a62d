/*
 * Declares one calculation that turns a SMILES string and a flag into scalar data.
 */
using Toolbox.General.Data;

namespace Toolbox.General.Tools
{
    public interface IpKaJavaAdapter
    {
        IScalarData Calculate(string smiles, bool basicpka);
    }
}
