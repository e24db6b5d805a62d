using Toolbox.Docking.Api.Control;

namespace Toolbox.Docking.Api.Objects.Metabolism
{
    /// <summary>
    /// Metabolisation calculator factory has to produce instances respective to metabolisation data source used for one calculation.
    /// For simulated metabolisation the object is supposed to have instance for parent structure and instances for generation 1..n.
    /// This rule allow to follow parent metabolite to higher generations. For observed metabolisation it is supposed to return
    /// generation 1 metabolites only.
    /// </summary>
    public interface ITbMetabolismFactory : ITbObjectFactory
    {

        /// <summary>
        /// Returns TbMetabolismFactory Type.
        /// </summary>
        /// <returns> #{TbMetabolismFactory}s type.</returns>
        MetabolismFlags MetabolismType { get; }

        /// <summary>
        /// Product Name must be unique across the metabolisers.
        /// </summary>
        string ProductName { get; }

        /// <summary>
        /// Get TbMetabolism
        /// </summary>
        /// <returns> </returns>
        ITbMetabolism GetMetabolism(ITbWorkTask task);
    }
}
