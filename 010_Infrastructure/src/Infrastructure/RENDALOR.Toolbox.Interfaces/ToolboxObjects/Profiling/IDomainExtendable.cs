using Toolbox.General.Objects.Profiling;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Domains;
using RENDALOR.Toolbox.Interfaces.Control;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Profiling
{
    /// <summary>
    /// Used to add domains items into MechDes profilers
    /// - e.g. if in profiler is rule for Substance stereotype - we want to add appropriate smarts to domains ent.
    /// </summary>
    public interface IDomainExtendable
    {
        /// <summary>
        /// Returns wether this profiler can be extended with domains
        /// </summary>
        bool CanAddDomain { get; }

        /// <summary>
        /// Returns new domain
        /// </summary>
        IToolboxDomain CreateCategoryFromDomain(string categoryName, IToolboxDomain domain, IToolboxTask task);
    }
}
