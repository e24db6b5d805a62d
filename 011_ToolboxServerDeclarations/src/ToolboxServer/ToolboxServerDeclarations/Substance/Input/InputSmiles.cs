/*
 * Represents a SMILES string taken from user input, keeping the raw text in ImportSmiles and the
 * working value in Value. One constructor wraps an existing Smiles object. Another stores a given
 * pair as is. Two others use an IStructureUnifier, either to unify the raw text or to accept an
 * already unified string, and then split the result into mixture components. Unification errors
 * are kept in ErrorMessage instead of being thrown.
 */
using System;
using RENDALOR.Toolbox.Server.Declarations.Substance.Set;

namespace RENDALOR.Toolbox.Server.Declarations.Substance.Input
{
    public class InputSmiles : Smiles
    {
        public string ErrorMessage { get; private set; }

        public string ImportSmiles { get; private set; }

        public InputSmiles(Smiles smiles) : base(smiles)
        {
            ImportSmiles = smiles.Value;
        }

        public InputSmiles(string inputSmiles, IStructureUnifier unifyChemId)
        {
            ImportSmiles = inputSmiles;
    
            string s;
            try
            {
                // If the unifier throws, its message goes to ErrorMessage and Value becomes empty.
                // The mixture split below still runs, on the empty value.
                s = unifyChemId.Unify(ImportSmiles);
            }
            catch (Exception exception)
            {
                ErrorMessage = exception.Message;
                s = string.Empty;
            }
            Value = s;
            // SplitMixture receives this object, so Value has to be assigned before this call.
            Components = new MixtureSet(s, unifyChemId.SplitMixture(this));
        }

        public InputSmiles(string inputSmiles, string smiles)
        {
            Value = smiles;
            ImportSmiles = inputSmiles;
        }

        public InputSmiles(string inputSmiles, string unifiedSmiles, IStructureUnifier unifyChemId)
        {
            // A null unified string is treated as empty, so Value and the MixtureSet never receive
            // null.
            unifiedSmiles = unifiedSmiles ?? string.Empty;
            ImportSmiles = inputSmiles;
            Value = unifiedSmiles;
            Components = new MixtureSet(unifiedSmiles, unifyChemId.SplitMixture(this));
        }


        /// <summary>
        /// Components stays null after the Smiles and two-string constructors, so those inputs
        /// never count as a mixture. A single component is not a mixture either.
        /// </summary>
        public bool IsMixture => Components != null && Components.Count > 1;


        public MixtureSet Components { get; private set; }
    }
}
