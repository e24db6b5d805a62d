/*
 * Modifier that dearomatizes a graph by passing it to the injected transformer's DeAromatize. It
 * holds no state beyond that transformer, so its result depends entirely on that transformer.
 */
using RENDALOR.MolGraph.Declarations;
namespace RENDALOR.MolGraph.RingModel
{
    public class RingModelDeAromatizeModifier : RingModelModifier
    {
         private readonly IRingModelTransformer _transformer;

         public RingModelDeAromatizeModifier(IRingModelTransformer transformer) : base("Molecule.Dearomatize", 1)
         {
             _transformer = transformer;
         }

        public override void Modify(IEditableAtomsGraph container)
        {
            _transformer.DeAromatize(container);
        }

        public override string Description()
        {
            return "To do";
        }
    }
}
