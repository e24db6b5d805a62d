using Toolbox.Docking.Api.Control;

namespace Toolbox.AddIn.SharedObjects.Monitoring {
    /// <summary>
    /// All API calls the cross-domain awarded object catalog.
    /// <remarks>
    /// Copy all <see cref="ITbCalcService"/>  (exceptional for calculation related calls).
    /// </remarks>
    /// </summary>
    public class ExTbObjectCatalog : ExAbstractTbObjectCatalog<ITbObjectCatalog>  {
        /// <summary>
        /// Adds nothing to the base. It gives the plain ITbObjectCatalog a concrete
        /// marshal-by-reference type, as used by ExTbInitTask.ExObjectCatalog.
        /// </summary>
        public ExTbObjectCatalog(ITbObjectCatalog hostObjectCatalog) : base(hostObjectCatalog) { }
    }
}
