using System;
using System.Collections.Generic;
using RENDALOR.UoM.Interfaces;
using Toolbox.AddIn.SharedObjects.Monitoring.Plugin;
using Toolbox.Docking.Api.Chemical;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Objects;
using Toolbox.General;
using Toolbox.General.EndpointTree;

namespace Toolbox.AddIn.SharedObjects.Monitoring {
    /// <inheritdoc />
    /// <summary>
    /// Cross-aware interface to access work-task object from the add-in.
    /// </summary>
    public class PluginTbWorkTask : PlugInTbAbstractTask<ExTbWorkTask>, ITbWorkTask {

        /// <summary>
        /// Every CalcService, ObjectCatalog and subtask wrapper built from this task carries this
        /// same family group. CalcService and ObjectCatalog create a new wrapper on every read, so
        /// two reads never give the same reference. Keep the value when it is used repeatedly.
        /// </summary>
        private readonly IFamilyGroup _familyGroup;

        /// <inheritdoc />
        /// <summary>
        /// Initialization a new cross-domain aware work task plugin. 
        /// </summary>
        /// <param name="hostTask">Hosted (marshalized) work task.</param>
        /// <param name="familyGroup">Family group for the better calculation life cycle.</param>
        public PluginTbWorkTask(ExTbWorkTask hostTask, IFamilyGroup familyGroup ) : base(hostTask) {
            // The family group is not null-checked; it is only passed on to the wrappers.
            _familyGroup = familyGroup;
        }

        #region ITbWorkTask - Stereochemical Awareness

        /// <inheritdoc />
        /// <summary>
        /// Marshalgize delegator mode - stereochemical awareness. 
        /// </summary>
        public bool StereoMode => HostTask.StereoMode;

        #endregion

        #region ITbWorkTask - Formatting Options

        /// <inheritdoc />
        /// <summary>
        /// Marshalized delegated task. Information about formatting options for the internal Toolbox objects.
        /// </summary>
        public IToolboxFormatOptions FormatOptions => HostTask.FormatOptions;

        /// <inheritdoc />
        /// <summary>
        /// Delegate method propertly marshalized. Information about using of the existing back-end caluclting mechanism.
        /// </summary>
        public bool UseCalculatorExternalCache => HostTask.UseCalculatorExternalCache;

        #endregion

        #region ITbWorkTask - High level and specific APIs
        /// <inheritdoc />
        /// <summary>
        /// Access to the KNIME calc interface - always cross domain aware.
        /// </summary>
        public ITbCalcService CalcService => new PlugInCalcService(HostTask.CalcService, _familyGroup);

        /// <inheritdoc />
        /// <summary>
        /// Marshalized delegate method (Marshalized version of the delegate task) to create canonic chemical structure from the non-canonic smiles.
        /// </summary>
        /// <param name="nonCanonicSmiles">Non canonic smiles.</param>
        /// <param name="problem">Problems while parsing.</param>
        /// <returns>Canonic smiles.</returns>
        public Chemical CreateChemical(string nonCanonicSmiles, out string problem) {
            // Goes through ExTbWorkTask to the host work task, which sets problem.
            return HostTask.CreateChemical(nonCanonicSmiles, out problem);
        }

        /// <inheritdoc />
        /// <summary>
        /// Delegated task - for creation of the new chemical with one identifier.
        /// </summary>
        /// <param name="cas">Cas number.</param>
        /// <param name="nonCanonicSmiles">Non canonic smiles</param>
        /// <param name="names">Identifiers.</param>
        /// <param name="problem">Possible problem.</param>
        /// <returns>Created chemical structure.</returns>
        public Chemical CreateChemical(int cas, string nonCanonicSmiles, IEnumerable<string> names, out string problem) {
            // Same path as the SMILES-only overload, with cas and names unchanged.
            return HostTask.CreateChemical(cas, nonCanonicSmiles, names, out problem);
        }

        /// <inheritdoc />
        /// <summary>
        /// Delegate method for the target endpoint.
        /// </summary>
        public IDesignation TargetEndpoint => HostTask.TargetEndpoint;

        /// <inheritdoc />
        /// <summary>
        /// Delegate method for mentioning target structure.
        /// </summary>
        public Chemical TargetStructure => HostTask.TargetChemical;

        /// <inheritdoc />
        /// <summary>
        /// The task (or the calculation) has been timed out.
        /// </summary>
        public bool IsTimeOut => HostTask.IsTimeOut;

        /// <inheritdoc />
        /// <summary>
        /// Object catalog which is bound to this work task and allows to reflect calculator object catalogs
        /// within the context of the running calculation request.
        /// </summary>
        public override ITbObjectCatalog ObjectCatalog => new PluginTBObjectCatalog(HostTask.ExObjectCatalog, _familyGroup);

        /// <inheritdoc />
        /// <summary>
        /// The target structure of this work task.
        /// </summary>
        Chemical ITbWorkTask.TargetChemical => HostTask.TargetChemical;

        /// <inheritdoc />
        /// <summary>
        /// Delegated work task for sub parallel processing.
        /// </summary>
        /// <param name="subTaskCaption">Caption of sub-task.</param>
        /// <param name="subTaskMaxProgress">SubProcess with the marked limit.</param>
        /// <param name="meaningfulProgress">Has the monitoring any meanings?</param>
        /// <returns>Task with the same calculator settings.</returns>
        public override ITbInitTask CreateSubTask(string subTaskCaption, int subTaskMaxProgress, bool meaningfulProgress) {
            // ExTbInitTask.CreateSubTask returns a plain init task, so this subtask has no
            // work-task members. Use CreateSubWorkTask when those are needed.
            var result = HostTask.CreateSubTask(subTaskCaption, subTaskMaxProgress, meaningfulProgress);
            // The subtask is wrapped with this task's family group.
            return new PlugInTbInitTask(result, _familyGroup);
        }

        /// <inheritdoc />
        /// <summary>
        /// Cross-domain work task - re-used for multi-core (stateless) calculations.
        /// </summary>
        /// <param name="subTaskCaption"></param>
        /// <param name="subTaskMaxProgress"></param>
        /// <param name="meaningfulProgress"></param>
        /// <returns></returns>
        public ITbWorkTask CreateSubWorkTask(string subTaskCaption, int subTaskMaxProgress, bool meaningfulProgress) {
            // The sub work task is created on the marshaled side, which builds fresh token,
            // catalog and calc service wrappers.
            var result = HostTask.CreateSubWorkTask(subTaskCaption, subTaskMaxProgress, meaningfulProgress);
            // The family group is shared with the new plugin work task.
            return new PluginTbWorkTask(result, _familyGroup);
        }

        #endregion
    }
}
