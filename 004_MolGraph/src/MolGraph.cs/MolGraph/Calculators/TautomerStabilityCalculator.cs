/*
 * Scores a molecule as a tautomer by summing weighted counts of structural features. These are
 * aromatic rings (with extra weight for carbon-only ones), C=O, C=N and P=O double bonds, and
 * groups matched by SMARTS patterns such as oximes, methyls, guanidines and aci-nitro groups.
 * GetScore adds the ring, bonding and group partial scores, and a null molecule scores 0.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Facades;

namespace RENDALOR.MolGraph.Calculators
{
    /// <summary>
    ///     Calculates tautomer stability.
    /// </summary>
    public class TautomerStabilityCalculator
    {
        private readonly IAtomsGraph<IConnectedAtom> _molecule;
        private const int CarbocyclicAromaticRingValue = 150;
        private const int AromaticRingValue = 100;
        private const int BenzoquinonesValue = 25;
        private const int OximGroupValue = 4;
        private const int CarbonOxygenDoubleBondValue = 2;
        private const int CarbonNitrogenDoubleBondValue = 2;
        private const int PhosphorusOxygenDoubleBondValue = 2;
        private const int NonAromaticCarbonHalogenBondValue = 1;
        private const int MethylGroupValue = 1;
        private const int GuanidineGroupWithDoubleBondOnTerminalNitrogenValue = 1;
        private const int GuanidineGroupWithEndocyclicDoubleBondValue = 2;
        private const int PSSeTeBondValue = -1;
        private const int AciNitroGroupValue = -4;

        private int GetRingScore()
        {
            var rings = MoleculeAnalyser.FilterRings(_molecule,
                RingCaptureOptions.Aromatic);
            // Every aromatic ring adds 100.
            var score = rings.Count * AromaticRingValue;

            // Carbon-only rings are counted from the already aromatic set, so such a ring adds 150
            // on top of its 100. Benzene alone therefore gives 250.
            score += MoleculeAnalyser.CountRings(rings, RingCaptureOptions.CarbonOnly) * CarbocyclicAromaticRingValue;

            return score;
        }

        private int GetBondingScore()
        {
            var score = 0;

            // Each pattern's match count is multiplied by its weight; one C=O match adds 2.
            score += MoleculeAnalyser.CountFragments("[#6]=[#8]", _molecule) * CarbonOxygenDoubleBondValue;
            score += MoleculeAnalyser.CountFragments("[#6]=[#7]", _molecule) * CarbonNitrogenDoubleBondValue;
            score += MoleculeAnalyser.CountFragments("[#8]=[#15]", _molecule) * PhosphorusOxygenDoubleBondValue;

            return score;
        }

        private int GetGroupScore()
        {
            var score = 0;
            score += MoleculeAnalyser.CountFragments("C=N[OH]", _molecule) * OximGroupValue;
            score += MoleculeAnalyser.CountFragments("[CH3]", _molecule) * MethylGroupValue;
            // Weights are added per match, so two matches of this guanidine pattern add 2.
            score += MoleculeAnalyser.CountFragments("NC(=N)[N][!H]", _molecule) *
                     GuanidineGroupWithDoubleBondOnTerminalNitrogenValue;
            score += MoleculeAnalyser.CountFragments("[N;R][C;R]([N])=[N;R]", _molecule) *
                     GuanidineGroupWithEndocyclicDoubleBondValue;

            // The weight is negative, so each aci-nitro match lowers the total by 4.
            score += MoleculeAnalyser.CountFragments("C=N(=O)[OH]", _molecule) * AciNitroGroupValue;

            return score;
        }

        public int GetScore()
        {
            if (_molecule == null)
                return 0;

            var score = 0;
            // Example: one aromatic carbon ring plus one C=O, with no other fragment counted,
            // gives 250 + 2 = 252.
            score += GetRingScore();
            score += GetBondingScore();
            score += GetGroupScore();
            return score;
        }

        public TautomerStabilityCalculator(IAtomsGraph<IConnectedAtom> molecule)
        {
            _molecule = molecule;
        }
    }
}
