using Toolbox.Docking.Api.Chemical;

namespace Toolbox.Docking.Api.Control
{
    /// <summary>
    /// Immutable object that serves for manipulating with
    /// tasks.
    /// </summary>
    public interface ITbBasket
    {
        /// <summary>
        /// Maybe work task in which context the operation should be executed. 
        /// If not provided, ISimulator.NullWorkTaskOptions are used.
        /// </summary>
        ITbWorkTask WorkTask { get; }

        /// <summary>
        /// The source chemical at hand. May be Chemical.Empty if the calculation is
        /// "virtual" in some sense.
        /// </summary>
        Chemical.Chemical Chemical { get; }
        
        /// <summary>
        /// The target chemical of interest (when observed system is strictly defined). May be Chemical.Empty if not available
        /// exactly or not needed.
        /// </summary>
        Chemical.Chemical TargetChemical { get; }

        /// <summary>
        /// Constructor for the basic case of a new calculation, new work task context and new chemical of
        /// interest.
        /// </summary>
        /// <param name="newWorkChem">A new chemical of interest to be bound in the new, dependent, basket instance.</param>
        /// <returns>New basket instance dependent on this instance and current instance's TargetChemical.</returns>
        ITbBasket SubBasket(Chemical.Chemical newWorkChem);
        /// <summary>
        /// Constructor for the typical case of a new calculation in the new work task context.
        /// targetChemical parameter is usualy unknown, but is rarely well known.
        /// </summary>
        /// <param name="newWorkChem">A new chemical of interest to be bound in the new, dependent, basket instance.</param>
        /// <param name="explicitTargetChem">A target chemical partner of a metabolism reaction (this is substrate, metabolism product is target).</param>
        /// <returns>New basket instance dependent on this instance and current instance's TargetChemical.</returns>
        ITbBasket SubBasket(Chemical.Chemical newWorkChem, Chemical.Chemical explicitTargetChem);
    }
}
