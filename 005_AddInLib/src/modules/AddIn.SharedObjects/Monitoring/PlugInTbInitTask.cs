using RENDALOR.Toolbox.Interfaces.Extensions;
using RENDALOR.UoM.Interfaces;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Objects;

namespace Toolbox.AddIn.SharedObjects.Monitoring {
    /// <inheritdoc />
    /// <summary>
    /// The marshalized cross-domain API object for kernel related calls - monitoring and management.
    /// </summary>
    public class PlugInTbInitTask : PlugInTbAbstractTask<ExTbInitTask> {

        /// <summary>
        /// Built once per task, so ObjectCatalog always returns this same instance.
        /// </summary>
        readonly Plugin.PluginTBObjectCatalog _objectCatalog;
        private readonly IFamilyGroup _familyGroup;

        /// <inheritdoc />
        /// <summary>
        /// Cross Domain void initializer - just passed arguments and defines the families
        /// </summary>
        /// <param name="hostTask">Cross-domain aware assignment of the calculation.</param>
        /// <param name="familyGroup">Stateful internal object for crossdomain enrichments and communication.</param>
        public PlugInTbInitTask(ExTbInitTask hostTask, IFamilyGroup familyGroup) : base(hostTask) {
            // Kept so that subtasks are wrapped with the same family group.
            _familyGroup = familyGroup;
            // Wraps the marshaled catalog of the host task together with the family group.
            _objectCatalog = new Plugin.PluginTBObjectCatalog(hostTask.ExObjectCatalog,familyGroup);
        }

        public override ITbObjectCatalog ObjectCatalog => _objectCatalog;

        /// <summary>
        /// The subtask is created on the marshaled side and wrapped with this task's family group.
        /// </summary>
        public override ITbInitTask CreateSubTask(string subTaskCaption, int subTaskMaxProgress, bool meaningfulProgress) {
            var result = HostTask.CreateSubTask(subTaskCaption, subTaskMaxProgress, meaningfulProgress);
            return new PlugInTbInitTask(result, _familyGroup);
        }

    }
}
