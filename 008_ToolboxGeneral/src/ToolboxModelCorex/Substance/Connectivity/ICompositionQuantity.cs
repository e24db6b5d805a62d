namespace Toolbox.General.Substance.Connectivity
{
    /// <summary>
    /// Marks a composition that qualifies a substance by a quantity (degree of purity) of its constituents.
    /// </summary>
    public interface ICompositionQuantity
    {
    }
}
