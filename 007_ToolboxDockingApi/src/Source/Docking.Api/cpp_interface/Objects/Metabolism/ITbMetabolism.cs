using System;
using Toolbox.Docking.Api.Control;

namespace Toolbox.Docking.Api.Objects.Metabolism
{

    /// <summary>
    /// Metabolism instances are used to generate metabolites in toolbox.objects.calculator.Workflow execution.
    /// </summary>
    public interface ITbMetabolism : ITbObject, IDisposable
    {

        /// <summary>
        /// Returns alternative observed for target.
        /// </summary>
        /// <param name="target">ChemicalIn instance.</param>
        /// <returns>Alternative observed of the target parameter</returns>
        int AlternativeObserved(ITbBasket target);

        /// <summary>
        /// Returns all products of target.
        /// </summary>
        /// <param name="target">Target Chemical instance</param>
        /// <param name="alternativeObserved">alternative data</param>
        /// <returns>Toolbox.objects.calculator.types.metabolism.All products of target parameter.</returns>
        MetabolResult GetProducts(ITbBasket target, int alternativeObserved);
    }
}
