using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.RingModel
{
    /// <summary>
    /// Form of the rings of a molecule: aromatic bonds, or alternating single and double bonds.
    /// </summary>
    public enum RingModels
    {
        Aromatic,
        Kekule,
    }

    /// <summary>
    /// Turns the rings of a molecule into one ring model.
    /// </summary>
    public interface IRingModelTransformer
    {
        void Aromatize(IEditableAtomsGraph mol);

        void DeAromatize(IEditableAtomsGraph mol);

        void ToForm(IEditableAtomsGraph mol, RingModels model);
    }

    /// <summary>
    /// Step that changes the ring model of a molecule.
    /// </summary>
    public abstract class RingModelModifier : ModifierBaseImplcs
    {
        protected RingModelModifier(string name, int revision) : base(name, revision)
        {
        }
    }
}
