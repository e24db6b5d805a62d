using RENDALOR.UoM.Interfaces;
using Toolbox.Docking.Api.Chemical;
using Toolbox.Docking.Api.Control;

namespace Toolbox.AddIn.SharedObjects.Monitoring {
    /// <inheritdoc />
    /// <summary>
    /// Base class for the specific wrappers of the cross-domain aware basket
    /// </summary>
    public class PluginTBBasket : ITbBasket {
        /// <summary>
        /// Object with a time-monitoring informations about the calculations.
        /// </summary>
        public ExTbBasket HostMarshaledBasket { get; }
        /// <summary>
        /// Passed on to every work task and sub-basket created from this basket.
        /// </summary>
        private readonly IFamilyGroup _familyGroup;
        public ITbWorkTask WorkTask { get; }

        /// <summary>
        /// Both chemicals come from values that ExTbBasket cached when it was created.
        /// </summary>
        public Chemical Chemical => HostMarshaledBasket.Chemical;
        public Chemical TargetChemical => HostMarshaledBasket.TargetChemical;

        /// <summary>
        /// Vaildity with the inner family group.
        /// </summary>
        /// <param name="hostMarshaledBasket"></param>
        /// <param name="familyGroup"></param>
        public PluginTBBasket(ExTbBasket hostMarshaledBasket, IFamilyGroup familyGroup) {
            // Must be set before WorkTask is created below, which reads it.
            _familyGroup = familyGroup;
            HostMarshaledBasket = hostMarshaledBasket;
            // Built once per basket from the marshaled work task, with the same family group.
            WorkTask = new PluginTbWorkTask(hostMarshaledBasket.WorkTaskObject, _familyGroup);
        }

        public ITbBasket SubBasket(Chemical newWorkChem) {
            // The sub-basket is created on the marshaled side and wrapped with the same family
            // group, which gives it a new PluginTbWorkTask.
            var result = HostMarshaledBasket.SubBasket(newWorkChem);
            return new PluginTBBasket(result, _familyGroup);
        }

        public ITbBasket SubBasket(Chemical newWorkChem, Chemical explicitTargetChem) {
            // explicitTargetChem is passed through unchanged.
            var result = HostMarshaledBasket.SubBasket(newWorkChem, explicitTargetChem);
            return new PluginTBBasket(result, _familyGroup);
        }
    }
}
