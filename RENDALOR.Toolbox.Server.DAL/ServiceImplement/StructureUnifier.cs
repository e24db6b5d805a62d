/*
 * Wraps the SMILES interpreter for the server and passes most checks and conversions straight
 * through. Unify adds error handling: it subscribes to the interpreter's Error event for the one
 * call, turns a reported error into a FormatException and unsubscribes whatever happens.
 * Structures are built as InputSmiles bound to this unifier. Splitting disconnected components
 * uses the same interpreter mixture split.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Server.Declarations;
using RENDALOR.Toolbox.Server.Declarations.Substance;
using RENDALOR.Toolbox.Server.Declarations.Substance.Input;
using Toolbox.General.System;

namespace RENDALOR.Toolbox.ServiceImplement
{
    /// <summary>
    /// The server's structure unifier: the SMILES interpreter's canonical SMILES made into substance structures.
    /// </summary>
    public class StructureUnifier : IStructureUnifier
    {
        private readonly IToolboxSmilesIntepreter _intepreter;

        public StructureUnifier(IToolboxSmilesIntepreter intepreter)
        {
            _intepreter = intepreter;
        }

        public bool IsStereoSmiles(string smiles) => _intepreter.IsStereoSmiles(smiles);

        public bool IsMixture(string smiles) => _intepreter.IsMixture(smiles);

        public bool IsPolymer(string smiles) => _intepreter.IsPolymer(smiles);

        /// <summary>
        /// The unified SMILES; a SMILES the interpreter cannot read throws with the error the interpreter reports.
        /// </summary>
        public string Unify(string smiles)
        {
            // Null or empty input returns an empty string without calling the interpreter.
            if (string.IsNullOrEmpty(smiles))
                return string.Empty;
            string error = null;
            // If several errors are raised during the call, the handler keeps only the last
            // description.
            EventHandler<SmilesErrorEventArgs> onError = (sender, e) => error = e.ErrorDescription;
            _intepreter.Error += onError;
            try
            {
                var unified = _intepreter.Unify(smiles);
                // A reported error wins even when Unify returned a value, and that value is
                // discarded.
                if (error != null)
                    throw new FormatException(error);
                return unified;
            }
            finally
            {
                // Removed in finally so that a throw from Unify, or the FormatException, leaves no
                // handler attached.
                _intepreter.Error -= onError;
            }
        }

        public string ToKekuleForm(string smiles) => _intepreter.ToKekuleForm(smiles);

        public string UnifyIn2D(string smiles) => _intepreter.UnifyTo2D(smiles);

        public InputSmiles StringToStructure(string inputsmiles) => new InputSmiles(inputsmiles, this);

        public InputSmiles StringToStructure(string inputSmiles, string unifiedSmiles) => new InputSmiles(inputSmiles, unifiedSmiles, this);

        /// <summary>
        /// A null or empty value gives an empty list without calling the interpreter.
        /// </summary>
        public IReadOnlyList<Smiles> SplitMixture(Smiles mixture) =>
            string.IsNullOrEmpty(mixture.Value) ? new List<Smiles>() : _intepreter.SmilesToMixture(mixture.Value).Select(x => new Smiles(x)).ToList();

        /// <summary>
        /// Disconnected components use the same mixture split, so both methods give the same list.
        /// </summary>
        public IReadOnlyList<Smiles> SplitDisconnectedComponents(Smiles smiles) => SplitMixture(smiles);
    }
}
