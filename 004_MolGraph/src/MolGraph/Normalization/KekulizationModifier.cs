using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.RingModel;

namespace RENDALOR.MolGraph.Normalization
{
    /// <summary>
    /// Turns aromatic rings into a Kekule form (<see cref="FactoryRingModel.DefaultDeAromatizer"/>), taken from the canonical
    /// atom order so that one structure gives one Kekule form.
    /// </summary>
    public class KekulizationModifier : RingModelDeAromatizeModifier
    {
        public KekulizationModifier() : base(FactoryRingModel.DefaultRingModel())
        {
        }

        public override void Modify(IEditableAtomsGraph container)
        {
            container.Cannonic();
            base.Modify(container);
        }
    }
}
