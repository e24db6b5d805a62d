/*
 * Matches SMILES against SMARTS either directly on each call or through compiled matchers, which
 * let one pattern be prepared once and then reused for many SMILES strings.
 */
using Toolbox.Docking.Api.Control;
using Toolbox.General.System;
using RENDALOR.Toolbox.Interfaces.Control;

namespace RENDALOR.Toolbox.Interfaces.System
{
    [ToolboxServerModule(true, false, "Smarts interpretor")]
    public interface IToolboxSmartsIntepreter
    {
        bool Match(string smiles, string smarts, ITbInitTask task);
        /// <summary>
        /// This overload takes a SMILES interpreter and a full toolbox task, where the other
        /// overload takes an init task.
        /// </summary>
        bool Match(IToolboxSmilesIntepreter unifier, string smiles, string smarts, IToolboxTask task);
        IToolboxCompiledSmartsMatch Compile(SmartSearchDefinition smartSearch);
        IToolboxCompiledSmartsMatch Compile(string smarts);
        /// <summary>
        /// Compiles with a given interpreter, unlike the plain string overload.
        /// </summary>
        IToolboxCompiledSmartsMatch Compile(string smarts, IToolboxSmilesIntepreter unifier);
    }
}
