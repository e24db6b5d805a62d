using System;
using RENDALOR.UoM.Interfaces;
using Toolbox.Docking.Api.Control;

namespace Toolbox.AddIn.SharedObjects.Monitoring {
    /// <inheritdoc />
    /// <summary>
    /// Base class for all ITBInitTask delivered with add-ins - centers, KNIME plugins, documents storage plugins and profilers.
    /// <remarks>
    /// This class only follows the original ITbInitTask life cycle without furhter support.
    /// The only wrapper - TB Token and the Object Catalog  must be implemented. For more robust versions see also <see cref="PluginTBObjectCatalog"/>.
    /// </remarks>
    /// </summary>
    public abstract class PlugInTbAbstractTask<T> : ITbInitTask where T: ExTbInitTask {
        /// <summary>
        /// Left to derived classes, because the catalog wrapper needs the family group, which this
        /// base does not hold.
        /// </summary>
        public abstract ITbObjectCatalog ObjectCatalog {
            get;
        }

        /// <summary>
        /// Abstract so that each derived class returns its own plugin task type, carrying the same
        /// family group.
        /// </summary>
        public abstract ITbInitTask CreateSubTask(string subTaskCaption, int subTaskMaxProgress, bool meaningfulProgress);

        /// <summary>
        /// There is no null check, and every member dereferences HostTask.
        /// </summary>
        public PlugInTbAbstractTask(T hostTask) {
            HostTask = hostTask;
        }

        /// <summary>
        /// Access to the marshaled task object - supports communication accross-domain borders.
        /// </summary>
        public T HostTask { get; private set; }

        #region ITbInitTask - Monitoring

        /// <summary>
        /// These values are never cached. Each read is a call on the marshaled task.
        /// </summary>
        public int MaxProgress => HostTask.MaxProgress;
        public int ProgressLevel => HostTask.ProgressLevel;
        public bool MeaningfulProgress => HostTask.MeaningfulProgress;

        #endregion

        /// <inheritdoc />
        /// <summary>
        /// Running since
        /// </summary>
        public DateTime StartedAt => HostTask.StartedAt;

        /// <summary>
        /// Caption is read from the marshaled task on every access.
        /// </summary>
        public string Caption => HostTask.Caption;

        /// <summary>
        /// Status reads and writes reach the host task through ExTbInitTask, with nothing held
        /// here.
        /// </summary>
        public string Status { get => HostTask.Status;
            set => HostTask.Status = value;
        }

        /// <inheritdoc />
        /// <summary>
        /// Cancelation token applied on the Tb*
        /// </summary>
        public ITbCancellationToken TbToken => HostTask.Token;

        #region ITbInitTask - Exception Support (Plugin Only)

        public void Dispose() {
        }
        #endregion


        /// <summary>
        /// ExTbInitTask logs this through the host, and logs a failure of that call once more.
        /// </summary>
        public void LogException(Exception exception) {
            HostTask.LogException(exception);
        }

        /// <summary>
        /// Each call advances the host task's progress.
        /// </summary>
        public void WorkItemDone() {
            HostTask.WorkItemDone();
        }
    }
}
