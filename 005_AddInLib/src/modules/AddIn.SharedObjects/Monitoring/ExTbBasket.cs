using System;
using Toolbox.Docking.Api.Chemical;
using Toolbox.Docking.Api.Control;

namespace Toolbox.AddIn.SharedObjects.Monitoring {
    /// <inheritdoc />
    /// <summary>
    /// Basket object - cross-domain aware for transfer within whole API calls (calculation and plugins)
    /// </summary>
    public class ExTbBasket : MarshalByRefObject {
        /// <summary>
        /// Direct invoking access to the wrapped task - marshalized task is wide accessiable.
        /// </summary>
        public ITbBasket HostBasket { get; }

        /// <inheritdoc />
        /// <summary>
        /// Calculation task.
        /// </summary>
        public ExTbWorkTask WorkTaskObject { get; }


        /// <inheritdoc />
        /// <summary>
        /// Targetr chemical.
        /// </summary>
        public Chemical Chemical { get; }

        /// <inheritdoc />
        /// <summary>
        /// Calculation taskget.
        /// </summary>
        public Chemical TargetChemical { get; }


        /// <inheritdoc />
        /// <summary>
        /// Creation of the subbasket with new molecule.
        /// </summary>
        /// <param name="newWokrChem"></param>
        /// <returns></returns>
        public ExTbBasket SubBasket(Chemical newWokrChem) {
            // The host builds the sub-basket. Wrapping it runs the constructor again, which also
            // gives the sub-basket its own ExTbWorkTask.
            var result = HostBasket.SubBasket(newWokrChem);
            return new ExTbBasket(result);
        }
        /// <inheritdoc />
        /// <summary>
        /// Valiadte creation of the subbasket with the new molecules.
        /// </summary>
        /// <param name="newWokrChem">New molecule.</param>
        /// <param name="explicitTarget">Explicit target - need to be initialized or the KNIME crashes.</param>
        /// <returns></returns>
        public ExTbBasket SubBasket(Chemical newWokrChem, Chemical explicitTarget) {
            // explicitTarget reaches the host unchanged and must already be initialized.
            var result = HostBasket.SubBasket(newWokrChem, explicitTarget);
            return new ExTbBasket(result);
        }


        /// <inheritdoc />
        /// <summary>
        /// Initialization basket (the marshalized version of the basket)
        /// </summary>
        /// <param name="basket">Basket to be transfered across the AppDomain bondaries.</param>
        public ExTbBasket(ITbBasket basket) {
            // Chemical and TargetChemical are read once here, so later changes in the host basket
            // do not show. A null basket throws when the next line reads WorkTask.
            HostBasket = basket;
            // Each wrap creates a new ExTbWorkTask, which in turn creates new calc service and
            // object catalog wrappers.
            WorkTaskObject = new ExTbWorkTask(HostBasket.WorkTask);
            Chemical = basket.Chemical;
            TargetChemical = basket.TargetChemical;
        }
    }
}
