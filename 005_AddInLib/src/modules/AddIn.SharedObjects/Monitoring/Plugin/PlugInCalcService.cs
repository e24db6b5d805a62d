using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Extensions;
using RENDALOR.UoM.Interfaces;
using Toolbox.Docking.Api.Chemical;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.ExtraActions;
using Toolbox.Docking.Api.Objects;
using Toolbox.Docking.Api.Objects.Calculator;

namespace Toolbox.AddIn.SharedObjects.Monitoring.Plugin {
    /// <summary>
    /// Delegate object for cross-domain calls - re-used mainly for the KNIME integration.
    /// </summary>
    public class PlugInCalcService : PlugInTBAbstractObjectCatalog<ExTbCalcService>,ITbCalcService {

        /// <inheritdoc />
        /// <summary>
        /// Creation of the new plugin object - basically just pass arguments through AppDomain boundaries.
        /// </summary>
        /// <param name="hostMarshaledService"></param>
        /// <param name="familyGroup"></param>
        public PlugInCalcService(ExTbCalcService hostMarshaledService, IFamilyGroup familyGroup) : base(hostMarshaledService, familyGroup) {
        }

        #region ITbCalcService - Morpho Mode

        /// <inheritdoc />
        /// <summary>
        /// Getting ITbCalcService.StereoMode information - validatns with all amraloized services.
        /// </summary>
        public bool StereoMode => MarshaledCatalog.StereoMode;

        #endregion

        #region ITbCalcService - Options / Domain Checking / Category Computation / EndpointTableComputation

        /// <inheritdoc />
        /// <summary>
        /// Getting the informations about the current options - mostlty utilized for automatization of the calculations - KNIME
        /// </summary>
        /// <param name="objectId">Calculator identifier.</param>
        /// <param name="task">Executing task with the relation (workTask) - informs about the service.</param>
        /// <returns>Options with the current settings.</returns>
        public string GetCurrentOptions(TbObjectId objectId, ITbWorkTask task) {
            // The task is passed unchanged, not unwrapped. GetCurrentoptions is ExTbCalcService's
            // spelling.
            return MarshaledCatalog.GetCurrentoptions(objectId, task);
        }
        /// <inheritdoc />
        /// <summary>
        /// Getting informations about the domain check (precheck or verification of the domain for the given target)
        /// </summary>
        /// <param name="objectId">Calcualtor identifier.</param>
        /// <param name="target">Target molecule to be verified against the calculator domain.</param>
        /// <returns>Obtained domain status.</returns>
        public TbDomainStatus CheckDomain(TbObjectId objectId, ITbBasket target) {
            // A PluginTBBasket is unwrapped to the original host basket behind its ExTbBasket. Any
            // other ITbBasket goes through as it is. If that host basket is null, the
            // PluginTBBasket itself is passed.
            return MarshaledCatalog.CheckDomain(objectId, (target as PluginTBBasket)?.HostMarshaledBasket.HostBasket ?? target);
        }
        /// <inheritdoc />
        /// <summary>
        /// Getting informations about domain check agains the multiple targets (mostly KNIME - verification if certain molecule is in the calculatos domain).
        /// </summary>
        /// <param name="objectId">Calculator identifier.</param>
        /// <param name="task">Task with invoking calculation.</param>
        /// <param name="targets">List of targets for the parket calculation.</param>
        /// <returns>Validity of the single target.</returns>
        public IReadOnlyList<TbDomainStatus> CheckDomain(TbObjectId objectId, ITbWorkTask task, IReadOnlyList<Chemical> targets) {
            // Batch domain checks pass the task and the targets unchanged.
            return MarshaledCatalog.CheckDomain(objectId, task, targets);
        }
        /// <inheritdoc />
        /// <summary>
        ///  Getting informations about the extra actions for the given target structure.
        /// </summary>
        /// <param name="objectId">Object identifier.</param>
        /// <param name="action">The action handle as defined in the client options module of the calculator or the send options of the calculator.</param>
        /// <param name="command">The command identifier as defined in the client options module of the calculator or the send options of the calculator.</param>
        /// <param name="payload">Optional payload serialized as string per the socket channel.</param>
        /// <param name="target">Target structure.</param>
        /// <returns>Any extra action for the molecule.</returns>
        public TbExtraActionResult ExecuteExtraAction(TbObjectId objectId, System.Guid action, int command, string payload, ITbBasket target) {
            // The target is wrapped in a new ExTbBasket exactly as given. Its constructor reads
            // target.WorkTask, Chemical and TargetChemical, so a null target throws here.
            var basket = new ExTbBasket(target);
            return MarshaledCatalog.ExecuteExtraAction(objectId, action, command, payload, basket);
        }
        /// <inheritdoc />
        /// <summary>
        /// Getting the extra actions of the given object through the marshalized service.
        /// </summary>
        /// <param name="objectId">Object identifier.</param>
        /// <returns>Extra actions.</returns>
        public IEnumerable<TbExtraActionDefinition> GetExtraActions(TbObjectId objectId) {
            // Resolves to ExTbCalcService's own GetExtraActions, which asks the host calc service.
            return MarshaledCatalog.GetExtraActions(objectId);
        }
        #endregion

        #region ITbCalcService - Structure Creation
        /// <inheritdoc />
        /// <summary>
        /// Marshalized version of the call - implicitly creates Canonnic chemical structure from non-canonnic smiles.
        /// </summary>
        /// <param name="nonCanonicSmiles">Non-canonnic smiles form.</param>
        /// <param name="task">Has the task represents cross-domain call? Is it an Atom-calculator run?</param>
        /// <returns>Canonnic smiles</returns>
        public Chemical CreateChemical(string nonCanonicSmiles, ITbWorkTask task) {
            // The parse problem text is dropped. Call ITbWorkTask.CreateChemical directly when the
            // reason is needed.
            return MarshaledCatalog.CreateStructure(nonCanonicSmiles, task, out var problem);
        }
        /// <inheritdoc />
        /// <summary>
        /// Marshalized version of the original method - creation of the new chemical with the identifier representing the Case number.
        /// </summary>
        /// <param name="cas">Cas number.</param>
        /// <param name="nonCanonicSmiles">Non-canonic smiles.</param>
        /// <param name="names">Chemical synonyms.</param>
        /// <param name="task">Cross-domain aware calculator task.</param>
        /// <returns>New chemical structure.</returns>
        public Chemical CreateChemical(int cas, string nonCanonicSmiles, IEnumerable<string> names, ITbWorkTask task) {
            // As above, the problem text is dropped. cas and names are passed unchanged.
            return MarshaledCatalog.CreateStructure(cas, nonCanonicSmiles, names, task, out var problem);
        }
        #endregion

        #region ITbCalcService - Calculator & QSAR Methods
        /// <inheritdoc />
        /// <summary>
        /// Direct calculation of parameters of the single target structure - chemical - interfacing with KNIME.
        /// </summary>
        /// <param name="calculatorId">Calculator identifier.</param>
        /// <param name="options">Options.</param>
        /// <param name="target">Target chemical structure.</param>
        /// <returns></returns>
        public TbScalarData CalculateParameter(TbObjectId calculatorId, string options, ITbBasket target) {
            // Only a PluginTBBasket can be calculated. Any other basket, including null, returns
            // null without reaching the host.
            if (!(target is PluginTBBasket mt)) return null;
            // ExTbCalcService has already rebuilt a non-TbData result as a plain TbScalarData.
            var result = MarshaledCatalog.CalculateParameter(calculatorId, options, mt.HostMarshaledBasket);
            return result.ToScalarData();
        }
        /// <inheritdoc />
        /// <summary>
        /// Direct calculation of the parameter agains the multiple targets - array of the chemical structures.
        /// </summary>
        /// <param name="calculatorId">Calculator identifier.</param>
        /// <param name="options">Options of the calculator - given by the user.</param>
        /// <param name="task">The calculation task.</param>
        /// <param name="targets">Targets - chemical structures.</param>
        /// <returns>Calculated output of the calculator agains the target.</returns>
        public IReadOnlyList<TbScalarData> CalculateParameter(TbObjectId calculatorId, string options, ITbWorkTask task, IReadOnlyList<Chemical> targets) {
            // The task and the targets cross unchanged, in one call.
            return MarshaledCatalog.CalculateParameter(calculatorId, options, task, targets);
        }
        /// <inheritdoc />
        /// <summary>
        /// Calculation of the specific model (qsar) agains the single target compound.
        /// </summary>
        /// <param name="qsarId">Qsar identifier.</param>
        /// <param name="options">Options.</param>
        /// <param name="target">Target structure.</param>
        /// <returns>Output result of the model with the abovementioned options and the target structure.</returns>
        public TbScalarData CalculateQsar(TbObjectId qsarId, string options, ITbBasket target) {
            // Same basket rule as CalculateParameter, but the result is returned without
            // ToScalarData.
            if (!(target is PluginTBBasket mt)) return null;
            return MarshaledCatalog.CalculateQsar(qsarId, options, mt.HostMarshaledBasket);
        }
        /// <inheritdoc />
        /// <summary>
        /// Calculation of the model from the cross-domain aware KNIME, against the target compounds.
        /// </summary>
        /// <remarks>
        /// This method mainly serves to calculation against the multiple targets - within Toolbox in other tools it is calculated against the target one by one,
        /// this method enables to compute the model against all given states!
        /// </remarks>
        /// <param name="qsarId">Model identifier.</param>
        /// <param name="options">Options, given by the user.</param>
        /// <param name="task">Task with the asociated data objects.</param>
        /// <param name="target">Target structures in the enrichted form as an array of the objects.</param>
        /// <returns>Calculate from the invocation of the model agains the target structures.</returns>
        public IReadOnlyList<TbScalarData> CalculateQsar(TbObjectId qsarId, string options, ITbWorkTask task, IReadOnlyList<Chemical> target) {
            // The batch QSAR call passes the task and the targets unchanged.
            return MarshaledCatalog.CalculateQsar(qsarId, options, task, target);
        }

        /// <inheritdoc />
        /// <summary>
        /// Informations about the given calculator based on the marshalized calls. Mainly utilized by the KNIME - from back-end plugin is initialized here.
        /// </summary>
        /// <param name="id">Calculator identifier.</param>
        /// <param name="initTask">Restricted <see cref="T:Toolbox.AddIn.SharedObjects.Monitoring.ExTbInitTask" />casted to the implicit <see cref="T:Toolbox.Docking.Api.Control.ITbInitTask" />.</param>
        /// <returns>New initialized object of the calculator service.</returns>
        public override TbCalculatorInfo GetCalculatorInfo(TbObjectId id, ITbInitTask initTask) {
            // Accepts either plugin task type and takes its marshaled HostTask, since an
            // ExTbWorkTask is an ExTbInitTask.
            var et = (initTask as PlugInTbInitTask)?.HostTask ?? (initTask as PluginTbWorkTask)?.HostTask;
            // Any other ITbInitTask, or null, returns null without asking the host.
            if (et == null) return null;
            return MarshaledCatalog.GetCalculatorInfo(id, et);
        }

        /// <inheritdoc />
        /// <summary>
        /// Getting the informations about the strucutres categorisation of the service and the option, a categorisation against the structure. In other words operating backward to the service.
        /// </summary>
        /// <param name="profilerId">Profiler service id.</param>
        /// <param name="options">Option about the calculation.</param>
        /// <param name="target">Target structure.</param>
        /// <returns>Outcomes of the categorisation.</returns>
        public IReadOnlyList<string> GetCategoriesOf(TbObjectId profilerId, string options, ITbBasket target) {
            // Uses the same PluginTBBasket unwrapping as CheckDomain.
            return MarshaledCatalog.GetCategoriesOf(profilerId, options, (target as PluginTBBasket)?.HostMarshaledBasket.HostBasket ?? target);
        }
        /// <inheritdoc />
        /// <summary>
        /// Getting the information about the structures categorization - the method is calculated agains the array models.
        /// </summary>
        /// <param name="profilerId">Profiler identifier.</param>
        /// <param name="options">Options of the calculator.</param>
        /// <param name="task">The task being processed.</param>
        /// <param name="target">Target strucutres of the method.</param>
        /// <returns>Multiple categorized structures of the factory method.</returns>
        public IReadOnlyList<IReadOnlyList<string>> GetCategoriesOf(TbObjectId profilerId, string options, ITbWorkTask task, IReadOnlyList<Chemical> target) {
            // The task and the targets cross unchanged.
            return MarshaledCatalog.GetCategoriesOf(profilerId, options, task, target);
        }
        /// <inheritdoc />
        /// <summary>
        /// Getting the informations about the presence - discovering the metabolic structure from the metabolic service against the single target chemical.
        /// </summary>
        /// <param name="metabolizerId">Identifier of the service in the morpho - "abstract factory" design pattern.</param>
        /// <param name="options">Options of the service given by the user.</param>
        /// <param name="target">Target chemical structure against which the calculation is running.</param>
        /// <returns>Array of the metabolites against the target.</returns>
        public IReadOnlyList<Chemical> GetMetabolites(TbObjectId metabolizerId, string options, ITbBasket target) {
            // Uses the same PluginTBBasket unwrapping as CheckDomain. The call goes to
            // ExTbCalcService.GetMetbolites.
            return MarshaledCatalog.GetMetbolites(metabolizerId, options, (target as PluginTBBasket)?.HostMarshaledBasket.HostBasket ?? target);
        }
        /// <inheritdoc />
        /// <summary>
        /// Getting the informations about the presence - discovering the metabolic structure from the metabolic service against multiple targets.
        /// </summary>
        /// <param name="metabolizerId">Factory pattern calculator id.</param>
        /// <param name="options">Options of the calculation.</param>
        /// <param name="task">Processing with the data asociation task.</param>
        /// <param name="target">Multiple target chemical structures for the detection.</param>
        /// <returns>Array of the arrays metabolites related to the main structure.</returns>
        public IReadOnlyList<IReadOnlyList<Chemical>> GetMetabolites(TbObjectId metabolizerId, string options, ITbWorkTask task, IReadOnlyList<Chemical> target) {
            // The task and the targets cross unchanged.
            return MarshaledCatalog.GetMetbolites(metabolizerId, options, task, target);
        }
        #endregion
    }
}
