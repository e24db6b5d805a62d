using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.Extensions;
using RENDALOR.UoM.Interfaces;
using Toolbox.Docking.Api.Chemical;
using Toolbox.Docking.Api.Control;
using Toolbox.General;
using Toolbox.General.EndpointTree;

namespace Toolbox.AddIn.SharedObjects.Monitoring {
    /// <summary>
    /// Cross-domain work tasks - helps to transfer all informations to the extenal task - based on the <see cref="ITbWorkTask"/>
    /// </summary>
    public sealed class ExTbWorkTask : ExTbInitTask {
        /// <summary>
        /// Wrapper for the direct invoking - marshalized task is wide accessiable.
        /// </summary>
        public readonly ITbWorkTask HostWorkTask;
        /// <inheritdoc />
        /// <summary>
        /// Implicit StereoMode (without transfering)
        /// </summary>
        public bool StereoMode => HostWorkTask.StereoMode;

        /// <summary>
        /// Set only when the host task is an IToolboxTask whose endpoint is a Designation.
        /// Otherwise it stays null, and so does TargetEndpoint.
        /// </summary>
        readonly Designation _targetEndpoint;


        /// <inheritdoc />
        /// <summary>
        /// Calcualtor service of the given task.
        /// </summary>
        public ExTbCalcService CalcService { get; }

        /// <summary>
        /// Target structure of the given task.
        /// </summary>
        public Chemical TargetChemical { get; }
        /// <inheritdoc />
        /// <summary>
        /// Wrapper for the direct creation of canonic smiles from the non-canoncical smiles of the structure.
        /// </summary>
        /// <param name="nonCanonicSmiles">Input non canonic smiles.</param>
        /// <param name="problem">Possible problems with parsing.</param>
        /// <returns>Canonic smiles.</returns>
        public Chemical CreateChemical(string nonCanonicSmiles, out string problem) {
            // Chemical creation goes to the host work task, not through CalcService. The host sets
            // problem.
            return HostWorkTask.CreateChemical(nonCanonicSmiles, out problem);
        }

        /// <inheritdoc />
        /// <summary>
        /// Wrapper for the direct workint with reactor - creation of the chemical from the non-canonic smiles transfered from KNIME.
        /// </summary>
        /// <param name="cas">Cas number ID.</param>
        /// <param name="nonCanonicSmiles">Input non canonic chemical one.</param>
        /// <param name="names">Names of the chemical one.</param>
        /// <param name="problem">Problem while parsing occurs.</param>
        /// <returns>Created chemical with one identifier.</returns>
        public Chemical CreateChemical(int cas, string nonCanonicSmiles, IEnumerable<string> names, out string problem) {
            // Same path as the SMILES-only overload. cas and names are passed unchanged.
            return HostWorkTask.CreateChemical(cas, nonCanonicSmiles, names, out problem);
        }

        /// <inheritdoc />
        /// <summary>
        /// Time-out feature for the given task - indicating in the context of cancation, that the calculation has been timed-out.
        /// </summary>
        public bool IsTimeOut => HostWorkTask.IsTimeOut;

        /// <inheritdoc />
        /// <summary>
        /// Designation of the aggreagation target
        /// </summary>
        public IDesignation TargetEndpoint => _targetEndpoint;

        /// <inheritdoc />
        /// <summary>
        /// Formatting options to be applied on number formatting of internal Toolbox objects. Informs about default number formatting (independent on regional setting)
        /// </summary>
        public IToolboxFormatOptions FormatOptions { get; }

        /// <inheritdoc />
        /// <summary>
        /// Information about using of existing back-end caluclting mechanism.
        /// </summary>
        public bool UseCalculatorExternalCache => HostWorkTask.UseCalculatorExternalCache;

        /// <summary>
        /// Marshalized version of the task.
        /// </summary>
        /// <param name="hostTask"></param>
        public ExTbWorkTask(ITbWorkTask hostTask) : base(hostTask) {
            // This is the same object as the base HostTask, kept with its ITbWorkTask type for the
            // work-task members.
            HostWorkTask = hostTask;
            // Replaces the token the base constructor built from hostTask.TbToken, so Token
            // returns the wrapper created here.
            _crossToken = new CrossDomainCancelationToken(hostTask.TbToken);
            // Read once. Later changes on the host task are not reflected.
            TargetChemical = hostTask.TargetChemical;
            _targetEndpoint = (hostTask as IToolboxTask)?.TargetEndpoint as Designation;
            // Null when the host task is not an IToolboxTask.
            FormatOptions = (hostTask as IToolboxTask)?.FormatOptions;
            // Every work-task wrapper gets its own ExTbCalcService. A null host service is wrapped
            // as it is and fails on first use.
            CalcService = new ExTbCalcService(hostTask.CalcService);
        }

        /// <inheritdoc />
        /// <summary>
        /// Implicit safe-domain disposal method.
        /// </summary>
        public new void Dispose() {
        }

        /// <inheritdoc />
        /// <summary>
        /// Creation of the marshalziaed sub-task.
        /// </summary>
        /// <param name="subTaskCaption"></param>
        /// <param name="subTaskMaxProgress"></param>
        /// <param name="meaningfulProgress"></param>
        /// <returns></returns>
        public ExTbWorkTask CreateSubWorkTask(string subTaskCaption, int subTaskMaxProgress, bool meaningfulProgress) {
            // The host creates the sub work task. Wrapping it reruns both constructors, which
            // builds new token, catalog and calc service wrappers.
            var result = HostWorkTask.CreateSubWorkTask(subTaskCaption, subTaskMaxProgress, meaningfulProgress);
            return new ExTbWorkTask(result);

        }
    }
}
