/*
 * Puts a molecule's atoms in canonical order as a modifier step, holding an order strategy and
 * passing it to the container's Cannonic method when Modify runs.
 */
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Algorithms.Cannonization
{
    /// <summary>
    /// The base constructor gets the name "AtomContainer.Canonical.Order" and the value 1.
    /// </summary>
    public class CanonicalizationModifier : ModifierBaseImplcs
    {
        private readonly IAtomConteinerOrder _order;

        public CanonicalizationModifier(IAtomConteinerOrder orderer) : base("AtomContainer.Canonical.Order", 1)
        {
            _order = orderer;
        }

        public override void Modify(IEditableAtomsGraph container)
        {
            // The ordering work is done by the container, using the strategy given at
            // construction.
            container.Cannonic(_order);
        }

        public override string Description()
        {
            return "To Do";
        }
    }
}
