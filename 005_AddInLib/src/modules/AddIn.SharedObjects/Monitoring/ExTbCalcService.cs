using System.Collections.Generic;
using Toolbox.Docking.Api.Chemical;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.ExtraActions;
using Toolbox.Docking.Api.Objects;

namespace Toolbox.AddIn.SharedObjects.Monitoring {
    /// <summary>
    /// Marshalized accessing point to calculator catalog. It is useable even in the cross-domain enviroment - used by add-ins.
    /// <remarks>
    /// This object marshalizes the original accessing point to calc services. It is derivate of <see cref="ITbCalcService"/> interface, and provide somekind of 
    /// common API to the cross-domain platform. It must be used for all add-ins to simplify assembly life-cycle management and data transfers into one direction.
    /// </remarks>
    /// </summary>
    public class ExTbCalcService : ExAbstractTbObjectCatalog<ITbCalcService> {

        /// <summary>
        /// Creation of the marshalized calc service.
        /// </summary>
        /// <param name="hostObjectCatalog">Hosted calc service.</param>
        public ExTbCalcService(ITbCalcService hostObjectCatalog) : base(hostObjectCatalog) {
        }

        /// <summary>
        /// Implicit stereo mode of the calculatore - it cannot be used for parametrization of any calculations, 
        /// its main purpose is technlogy oriented.
        /// <remarks>
        /// It determines if the core application, i.e., KNIME should be restarted with the different setting of useStereoMode flag.
        /// </remarks>
        /// </summary>
        public bool StereoMode => HostObject.StereoMode;

        /// <inheritdoc />
        /// <summary>
        /// Cross-domain aware wrapper that computes  parameter <see cref="T:Toolbox.Desktop.Docking2.Interfaces.Data.ParameterData" />
        /// for a target structure <c>target</c> with help of a parameter calculator <c>calculator</c>.
        /// </summary>
        /// <param name="calculatorId">Calculator.</param>
        /// <param name="options">Options</param>
        /// <param name="target">Target chemical</param>
        /// <returns>Parameter data</returns>
        public TbScalarData CalculateParameter(TbObjectId calculatorId, string options, ExTbBasket target) {
            // Only the host basket goes to the host; the ExTbBasket wrapper stays on this side. A
            // null target throws here.
            ITbBasket substrate = target.HostBasket;
            TbScalarData result = HostObject.CalculateParameter(calculatorId, options, substrate);
            // A TbData result is returned as it is, and null stays null. Any other result is
            // rebuilt as a plain TbScalarData from Unit, Value and Qualifier, so only those three
            // values survive.
            return result as TbData ?? (result == null ? null : new TbScalarData(result.Unit, result.Value, result.Qualifier));
        }
        /// <inheritdoc />
        /// <summary>
        /// Cross-domain aware wrapper that computes <see cref="T:Toolbox.Desktop.Docking2.Interfaces.Data.ParameterData" /> for multiple target structures
        /// <c>target</c> with help of a parameter calculator <c>calculator</c>.
        /// If some member of the given array will be null, the output array will consist of null element at the same position. 
        /// </summary>
        /// <param name="calculatorId"></param>
        /// <param name="options"></param>
        /// <param name="task"></param>
        /// <param name="targets"></param>
        /// <returns></returns>
        public IReadOnlyList<TbScalarData> CalculateParameter(TbObjectId calculatorId, string options, ITbWorkTask task, IReadOnlyList<Chemical> targets) {
            // The batch overloads pass the task and the chemical list straight to the host,
            // without wrapping or unwrapping.
            return HostObject.CalculateParameter(calculatorId, options, task, targets);
        }
        /// <inheritdoc />
        /// <summary>
        /// Calculation of the qsar model against the target. 
        /// </summary>
        /// <returns>The result of qsar analysis against the target structure.</returns>
        public TbScalarData CalculateQsar(TbObjectId qsarId, string options, ExTbBasket target) {
            // Unlike the single-target CalculateParameter, the host's result is returned without
            // being rebuilt.
            return HostObject.CalculateQsar(qsarId, options, target.HostBasket);
        }
        /// <inheritdoc />
        /// <summary>
        /// Calculation of the qsar model against the group of the molecules.
        /// If some member of the given array will be null, the output array will consist of null element at the same position. 
        /// </summary>
        /// <remarks>
        /// This method is strongly recommended for calculating of the qsar agains the molecules - in opposition with the "usual situation" where for every 
        /// mouleculer a new basket is returned and the qsar is recalculated - in this place the qsar is calculated against all words and after that returns list of baskets.
        /// </remarks>
        /// <param name="qsarId"></param>
        /// <param name="options"></param>
        /// <param name="task"></param>
        /// <param name="targets"></param>
        /// <returns></returns>
        public IReadOnlyList<TbScalarData> CalculateQsar(TbObjectId qsarId, string options, ITbWorkTask task, IReadOnlyList<Chemical> targets) {
            // Targets go to the host in one call. Result order follows the host's handling of the
            // list.
            return HostObject.CalculateQsar(qsarId, options, task, targets);
        }
        /// <inheritdoc />
        /// <summary>
        /// Creation of the new canonical chemical.
        /// <remarks>
        /// It is cross-domain-safe, and information (actual counter) is transfered in the original AD.
        /// </remarks>
        /// </summary>
        /// <param name="nonCanonicSmiles"></param>
        /// <param name="task"></param>
        /// <param name="problem"></param>
        /// <returns></returns>
        public Chemical CreateStructure(string nonCanonicSmiles, ITbWorkTask task, out string problem) {
            // This does not go through HostObject. The chemical is created by the given task,
            // which also sets problem. A null task throws.
            Chemical result = task.CreateChemical(nonCanonicSmiles, out problem);
            return result;
        }
        /// <inheritdoc />
        /// <summary>
        /// Creation of the new canonical chemical.
        /// </summary>
        /// <param name="cas"></param>
        /// <param name="nonCanonicSmiles"></param>
        /// <param name="names"></param>
        /// <param name="task"></param>
        /// <param name="problem"></param>
        /// <returns></returns>
        public Chemical CreateStructure(int cas, string nonCanonicSmiles, IEnumerable<string> names, ITbWorkTask task, out string problem) {
            // Same as the SMILES-only overload: creation and the problem text come from the task,
            // not the calc service.
            Chemical result = task.CreateChemical(cas, nonCanonicSmiles, names, out problem);
            return result;
        }

        /// <inheritdoc />
        /// <summary>
        /// Wrapper for the GetCategoriesOf method - used for pluging add-ins into KNIME.
        /// </summary>
        /// <param name="profilerId">Profiler identifier.</param>
        /// <param name="options">Options.</param>
        /// <param name="target">Target structure.</param>
        /// <returns>Categorized structure - if target structure is null, function returns null result too - in this situation, im must be checked.</returns>
        public IReadOnlyList<string> GetCategoriesOf(TbObjectId profilerId, string options, ITbBasket target) {
            // This overload takes a host-side ITbBasket, not an ExTbBasket. PlugInCalcService
            // unwraps its PluginTBBasket before calling here.
            return HostObject.GetCategoriesOf(profilerId, options, target);
        }
        /// <inheritdoc />
        /// <summary>
        /// Wrapper for the GetCategoriesOf method - used for pluging multiple calculations of the analysis from KNIME.
        /// </summary>
        /// <param name="profilerId">Profiler identifier.</param>
        /// <param name="options">Options.</param>
        /// <param name="task">Task.</param>
        /// <param name="target">Target structures.</param>
        /// <returns>Categories.</returns>
        public IReadOnlyList<IReadOnlyList<string>> GetCategoriesOf(TbObjectId profilerId, string options, ITbWorkTask task, IReadOnlyList<Chemical> target) {
            // The task and the target list reach the host unchanged.
            return HostObject.GetCategoriesOf(profilerId, options, task, target);
        }
        /// <inheritdoc />
        /// <summary>
        /// Wrapper for the GetMetabolites method - used for pluging addins into KNIME.
        /// </summary>
        /// <param name="metboId">Metabolism identifier.</param>
        /// <param name="options">Options</param>
        /// <param name="target">Target structure.</param>
        /// <returns>Metabolites.</returns>
        public IReadOnlyList<Chemical> GetMetbolites(TbObjectId metboId, string options, ITbBasket target) {
            // Callers such as PlugInCalcService use this exact name, GetMetbolites. A rename must
            // cover both sides. The basket is passed unwrapped, as in GetCategoriesOf.
            return HostObject.GetMetabolites(metboId, options, target);
        }
        /// <inheritdoc />
        /// <summary>
        /// Wrapper for the GetMetabolites methos - used for pluging mutliple calculations of the analysis from KNIME.
        /// </summary>
        /// <param name="metboId">Metabolism identifier.</param>
        /// <param name="options">Options.</param>
        /// <param name="task">Task.</param>
        /// <param name="target">Target structures.</param>
        /// <returns>Medabolites.</returns>
        public IReadOnlyList<IReadOnlyList<Chemical>> GetMetbolites(TbObjectId metboId, string options, ITbWorkTask task, IReadOnlyList<Chemical> target) {
            // The batch variant passes the task and the list unchanged.
            return HostObject.GetMetabolites(metboId, options, task, target);
        }
        /// <inheritdoc />
        /// <summary>
        /// Verification of the options with respect to the given client options module - working as preprocessing for the invoked calculation.
        /// </summary>
        /// <param name="objectId">Object identifier.</param>
        /// <param name="task">Task for for the given calculation.</param>
        /// <returns>Options.</returns>
        public string GetCurrentoptions(TbObjectId objectId, ITbWorkTask task) {
            // The name here is GetCurrentoptions and it maps to the host's GetCurrentOptions.
            // PlugInCalcService calls it by this spelling.
            return HostObject.GetCurrentOptions(objectId, task);
        }
        /// <inheritdoc />
        /// <summary>
        /// Verification of the domain against the given target molecule as a preprocessing for the calculation.
        /// </summary>
        /// <param name="objectId">Object identifier.</param>
        /// <param name="target">Target structure.</param>
        /// <returns>Domain status.</returns>
        public TbDomainStatus CheckDomain(TbObjectId objectId, ITbBasket target) {
            // The target must already be a host-side basket; it is not unwrapped here.
            return HostObject.CheckDomain(objectId, target);
        }
        /// <inheritdoc />
        /// <summary>
        /// Checking the all validioty domain againt the multiple moleculers (as an preprocessing) - provided by KNIME integration.
        /// </summary>
        /// <param name="objectId">Object identifier.</param>
        /// <param name="task">The corresponding task from KNIME.</param>
        /// <param name="targets">Target molecules.</param>
        /// <returns>Validity of the domain aginst all targets.</returns>
        public IReadOnlyList<TbDomainStatus> CheckDomain(TbObjectId objectId, ITbWorkTask task, IReadOnlyList<Chemical> targets) {
            // The task and the targets reach the host unchanged.
            return HostObject.CheckDomain(objectId, task, targets);
        }
        /// <inheritdoc />
        /// <summary>
        /// Wrapper method for pluging the extra actions into KNIME - after processing.
        /// </summary>
        /// <param name="objectId">Object identifier.</param>
        /// <param name="action">Action handle.</param>
        /// <param name="command">Command</param>
        /// <param name="payload">Serialize payload.</param>
        /// <param name="target">Target molecule.</param>
        /// <returns>Result of extra action.</returns>
        public TbExtraActionResult ExecuteExtraAction(TbObjectId objectId, System.Guid action, int command, string payload, ExTbBasket target) {
            // The ExTbBasket is unwrapped to its HostBasket. A null target throws before the host
            // is called.
            return HostObject.ExecuteExtraAction(objectId, action, command, payload, target.HostBasket);
        }
        /// <inheritdoc />
        /// <summary>
        /// Getting the all aviable extra actions of the given calculator.
        /// </summary>
        /// <param name="objectId">Calculator identifier.</param>
        /// <returns>Extra actions.</returns>
        public new IEnumerable<TbExtraActionDefinition> GetExtraActions(TbObjectId objectId) {
            // This hides the base method rather than overriding it. Through a base-typed
            // reference, the base version runs instead, and it also calls
            // HostObject.GetExtraActions.
            return HostObject.GetExtraActions(objectId);
        }


    }
}
