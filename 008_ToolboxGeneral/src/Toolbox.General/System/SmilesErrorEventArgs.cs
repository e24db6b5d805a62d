/*
 * Event data describing a structure input that failed, with its error description, type and
 * reporting module. All values are read-only after construction.
 */
using System;

namespace Toolbox.General.System
{
    public class SmilesErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the four values unchanged, with no validation.
        /// </summary>
        public SmilesErrorEventArgs(string inputMolecule, string errorDescription, string errorType, string errorModuleName)
        {
            InputMolecule = inputMolecule;
            ErrorDescription = errorDescription;
            ErrorType = errorType;
            ErrorModuleName = errorModuleName;
        }

        public string InputMolecule { get; private set; }

        public string ErrorDescription { get; private set; }

        public string ErrorType { get; private set; }

        public string ErrorModuleName { get; private set; }
    }
}
