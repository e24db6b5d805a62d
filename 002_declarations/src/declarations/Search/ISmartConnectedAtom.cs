using System.Collections.Generic;

namespace RENDALOR.MolGraph.Declarations.Search
{
    public interface ISmartConnectedAtom: IConnectedAtom, IAtom
    {
        /// <summary>
        /// Atom can has a particular aromaticity defined by SMARTS.
        /// </summary>
        SmartAtomAromacity Aromacity { get; }

        /// <summary>
        /// These give the number of bonds that BondsLeft and BondsRight yield.
        /// </summary>
        int LBondsCount { get; }

        int RBondsCount { get; }

        bool HasDanglingBonds { get; }

        /// <summary>
        /// Links where current atom is leftside
        /// </summary>
        IEnumerable<RBond> BondsLeft();
        
        IEnumerable<RBond> BondsRight();  
    }
}
