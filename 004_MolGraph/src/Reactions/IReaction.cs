namespace RENDALOR.MolGraph.Reactions
{
    /// <summary>
    /// Reaction from a reactant screen to product screens.
    /// </summary>
    public interface IReaction
    {
    }
}
