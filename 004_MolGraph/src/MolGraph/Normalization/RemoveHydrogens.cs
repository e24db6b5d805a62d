using RENDALOR.MolGraph.AtomValidation;
using RENDALOR.MolGraph.Normalization.Hydrogens;

namespace RENDALOR.MolGraph.Normalization
{
    /// <summary>
    /// Hydrogen atoms become hydrogen counts of their heavy atoms, then explicit hydrogens that do not change the valence are dropped.
    /// </summary>
    public class RemoveHydrogens : NormalizationFlow
    {
        public RemoveHydrogens() : base(new IModifyAtomAdjacentContainer[] { new HydrogenHeavyAtomsRemoval(), new HydrogensExplicitRemoval(FactoryAtomConfig.GetAtomValentStates()) })
        {
        }
    }
}
