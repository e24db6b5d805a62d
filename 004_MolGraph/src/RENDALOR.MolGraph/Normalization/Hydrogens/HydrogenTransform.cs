namespace RENDALOR.MolGraph.Normalization.Hydrogens
{
    /// <summary>
    /// Step that changes how the hydrogens of a molecule are held (atoms or counts).
    /// </summary>
    public abstract class HydrogenTransform : ModifierBaseImplcs
    {
        protected HydrogenTransform(string name, int revision) : base(name, revision)
        {
        }
    }
}
