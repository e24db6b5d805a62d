/*
 * Server module that tests whether two SMILES strings are tautomers and lists the tautomers of a
 * single SMILES.
 */
using System.Collections.Generic;
using RENDALOR.Threading.Control;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects;
using Toolbox.General.System;

namespace RENDALOR.Toolbox.Interfaces.System
{
    [ToolboxServerModule(true, false, "Tautomerism")]
    public interface IToolboxTautomersmModule : IToolboxModule, IToolboxModuleAbout
    {
        bool AreTautomers(string firstSmiles, string twoSmiles);

        /// <summary>
        /// Takes a cancellation token, so the caller can stop a long enumeration.
        /// </summary>
        ICollection<string> Tautomers(string smiles, ICancellationToken runControl);
    }
}
