/*
 * A compiled SMARTS pattern that is tested against SMILES strings within a task.
 */
using RENDALOR.Toolbox.Interfaces.Control;

namespace RENDALOR.Toolbox.Interfaces.System
{
    public interface IToolboxCompiledSmartsMatch
    {
        bool Match(string smiles, IToolboxTask task);
    }
}
