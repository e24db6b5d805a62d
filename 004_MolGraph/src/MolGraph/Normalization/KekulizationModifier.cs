using RENDALOR.MolGraph.RingModel;

namespace RENDALOR.MolGraph.Normalization
{
    /// <summary>
    /// Turns aromatic rings into a Kekule form (<see cref="FactoryRingModel.DefaultDeAromatizer"/>).
    /// </summary>
    public class KekulizationModifier : RingModelDeAromatizeModifier
    {
        public KekulizationModifier() : base(FactoryRingModel.DefaultRingModel())
        {
        }
    }
}
