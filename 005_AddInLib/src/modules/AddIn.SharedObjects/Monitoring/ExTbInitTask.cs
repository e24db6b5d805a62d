using System;
using System.Threading;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Objects;

namespace Toolbox.AddIn.SharedObjects.Monitoring {
    /// <inheritdoc />
    /// <summary>
    /// This task represents and cross-domain enables operation task object. Enabling for monitoring and execting the background activities.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The initialization task is especially useful to be invoked by the cross-domain plugin - these not live inside of the AppDomain of a KNIME.
    /// So these must be used for all transfers across the boundary of to immanent AppDomain.
    /// </para>
    /// <para>
    /// <see cref="ITbInitTask"/> interface wrapper.
    /// </para>
    /// </remarks>>
    public class ExTbInitTask : MarshalByRefObject {
        /// <summary>
        /// The wrapped host task.
        /// </summary>
        public readonly ITbInitTask HostTask;

        /// <summary>
        /// Cross domain tokens for canceling tasks.
        /// </summary>
        protected CrossDomainCancelationToken _crossToken;

        /// <summary>
        /// Derived cancelation token used to calculation cancel enrich API.
        /// </summary>
        protected CancellationTokenSource _cancellationTokenSource;

        /// <inheritdoc />
        /// <summary>
        /// Wrapper property for getting the caption of the task.
        /// </summary>
        public string Caption => HostTask.Caption;

        /// <inheritdoc />
        /// <summary>
        /// Wrapper method (across API surface) for starting the task.
        /// </summary>
        public DateTime StartedAt => HostTask.StartedAt;
        /// <inheritdoc />
        /// <summary>
        /// Wrapper method for getting the maximal progress level of the task.
        /// </summary>
        public int MaxProgress => HostTask.MaxProgress;
        /// <inheritdoc />
        /// <summary>
        /// Wrapper method for getting the current level of the current taks.
        /// </summary>
        public int ProgressLevel => HostTask.ProgressLevel;
        /// <inheritdoc />
        /// <summary>
        /// Wrapper method for getting the trigger if there is the meaning informations about the progress of the task (i.e. monitoring meaning).
        /// </summary>
        /// <example>
        /// Creation of the documents, creation of the fingerprints. 
        /// </example>
        public bool MeaningfulProgress => HostTask.MeaningfulProgress;

        /// <inheritdoc />
        /// <summary>
        /// Wrapper for <see cref="T:Toolbox.Docking.Api.Control.ITbCancellationToken" /> object - a part of the task.
        /// <see cref="T:Toolbox.Docking.Api.Control.ITbCancellationToken" /> objects are cross-domain awared.
        /// </summary>
        public ITbCancellationToken Token => _crossToken;

        /// <inheritdoc />
        /// <summary>
        /// Cross-domain aware accessing point to calculator catalog object. It is used or overriden by plugin centers.
        /// </summary>
        public ExTbObjectCatalog ExObjectCatalog { get; }
        /// <inheritdoc />
        /// <summary>
        /// Wrapper method for getting or set the status of the current task - the status is global value across API surface.
        /// </summary>
        public string Status {
            // Status is never cached. Reads and writes go straight to the host, so every wrapper
            // of the same host task sees the same value.
            get => HostTask.Status;
            set => HostTask.Status = value;
        }

        /// <inheritdoc />
        /// <summary>
        /// Creation of marshalized subtask (cross-domain).
        /// </summary>
        /// <param name="subTaskCaption"></param>
        /// <param name="subTaskMaxProgress"></param>
        /// <param name="meaningfulProgress"></param>
        /// <returns></returns>
        public ExTbInitTask CreateSubTask(string subTaskCaption, int subTaskMaxProgress, bool meaningfulProgress) {
            // The subtask is created by the host. The new wrapper gets its own cross-domain token
            // and its own catalog wrapper.
            var result = HostTask.CreateSubTask(subTaskCaption, subTaskMaxProgress, meaningfulProgress);
            return new ExTbInitTask(result);
        }

        /// <summary>
        /// Cross-domain aware intialization task.
        /// </summary>
        /// <param name="hostTask"><seealso cref="ITbInitTask"/></param>
        public ExTbInitTask(ITbInitTask hostTask) {
            // Must come before the catalog line below, because that line reads the HostTask field
            // rather than the parameter.
            HostTask = hostTask;
            // Token returns this wrapper around the host's TbToken. ExTbWorkTask replaces it in
            // its own constructor.
            _crossToken = new CrossDomainCancelationToken(hostTask.TbToken);
            // Each task builds its own catalog wrapper, and subtasks do not share it.
            ExObjectCatalog=new ExTbObjectCatalog(HostTask.ObjectCatalog);
        }

        /// <inheritdoc />
        /// <summary>
        /// Implicitly cross-domain aware finilization method of the marshalized object.
        /// </summary>
        public void Dispose() {
        }

        /// <inheritdoc />
        /// <summary>
        /// Wrapper method for logging exceptions - the exceptions raised with multidomain environment cannot be thrown.
        /// </summary>
        /// <param name="exception">Catched exception.</param>
        public void LogException(Exception exception) {
            // If logging the exception throws, the logging failure is logged instead through the
            // same call.
            try {
                HostTask.LogException(exception);
            }catch (Exception e) {
                // A throw from this second call is not caught and reaches the caller.
                HostTask.LogException(e);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Wrapper method for promoting work item as is memento task.
        /// </summary>
        /// <remarks>
        /// The method related to progress level monitoring.
        /// </remarks>
        public void WorkItemDone() {
            // Each call moves the host task's progress on by one work item.
            HostTask.WorkItemDone();
        }
    }
}
