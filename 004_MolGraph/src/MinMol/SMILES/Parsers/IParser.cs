namespace RENDALOR.MolGraph.Parsers
{
    /// <summary>
    /// Reads a graph from its text notation.
    /// </summary>
    public interface IParser<out T>
    {
        T Parse(string medium);
    }
}
