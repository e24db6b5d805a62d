using System;

namespace RENDALOR.MolGraph
{
    /// <summary>
    /// Handler of an error met while a molecule is made from SMILES.
    /// </summary>
    public delegate void ErrorInitFromSmiles(object sender, ErrorSummaryEventArgs e);

    /// <summary>
    /// What failed, where and why, for an input molecule.
    /// </summary>
    public class ErrorSummaryEventArgs : EventArgs
    {
        public string InputMolecule { get; set; }

        public string ErrorType { get; set; }

        public string ErrorModuleName { get; set; }

        public string ErrorDescription { get; set; }

        public Exception Error { get; set; }
    }
}
