namespace RENDALOR.MolGraph.AtomQualifiers.Connectivity
{
    /// <summary>
    /// Bi-connected component of an atom: not in a ring, or the number of its ring system.
    /// </summary>
    public enum BiConnectedGroup
    {
        Undefined = 0,
        Acyclic = -1,
    }
}
