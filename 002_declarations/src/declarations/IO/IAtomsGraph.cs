using System.Collections.Generic;

namespace RENDALOR.MolGraph.Declarations
{
    /// <summary>
    /// Readonly molecular structure
    /// </summary>
    public interface IAtomsGraph <out TA> : IReadOnlyList<TA> where TA : IConnectedAtom 
    {
        /// <summary>
        /// SMILES of molecule. 
        /// </summary>
        string SMILES { get; }

        /// <summary>
        /// SMILES with Oasis extensions
        /// </summary>
        string OasisSMILES { get; }

        /// <summary>
        /// SMILES with Dayligth (Version 2001.3 April 21, 2009) extensions
        /// </summary>
        string DayligthSMILES { get; }

        /// <summary>
        /// Clone this atom container
        /// </summary>
        IEditableAtomsGraph Clone();
    }
}
