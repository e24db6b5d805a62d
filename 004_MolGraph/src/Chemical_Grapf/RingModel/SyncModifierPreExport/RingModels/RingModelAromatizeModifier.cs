/*
 * Modifier that aromatizes a graph by passing it to the injected transformer's Aromatize. All work
 * and all failures, such as a RingModelException, come from that transformer.
 */
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.RingModel
{
    public class  RingModelAromatizeModifier : RingModelModifier
    {
        private readonly IRingModelTransformer _transformer;

        public RingModelAromatizeModifier(IRingModelTransformer transformer) : base("Molecule.Aromatize", 1)
        {
            _transformer = transformer;
        }

        public override void Modify(IEditableAtomsGraph container)
        {
            _transformer.Aromatize(container);
        }

        public override string Description()
        {
            return "To do";
        }
    }
}
