using System;

namespace Toolbox.Docking.Api.Control
{

    /// <summary>
    /// This interface presents a progress/status interface. Task with meaningful progress should call WorkItemDone() after each work item.
    /// Work items can easily summed in creating a task hierarchy using CreateSubTask[1].
    /// It is also used for a cancelation via ITbCancellationToken which allows cancelation of very long tasks. 
    /// Using task with meaningful progress in JAVA as work items gradually computed molecules.
    /// In C++ as time to completion based estimation.
    /// </summary>
    public interface ITbInitTask : IDisposable
	{		
		
		/// <summary>
		/// Upper bound for ProgressLevel when progress is meaningful.
		/// </summary>
		int MaxProgress { get; }
		
		int ProgressLevel { get; }

        bool MeaningfulProgress { get; }
		
		/// <summary>
		/// Advances progress by one work item; call it only on tasks with MeaningfulProgress set.
		/// </summary>
		void WorkItemDone();

        DateTime StartedAt { get; }

        string Caption { get; }

        string Status { get; set; }

        ITbCancellationToken TbToken { get; }

        void LogException(Exception exception);

        ITbObjectCatalog ObjectCatalog { get; }

        /// <summary>
        /// The returned sub task is IDisposable like its parent, so dispose it when its work is
        /// done.
        /// </summary>
        ITbInitTask CreateSubTask(string subTaskCaption, int subTaskMaxProgress, bool meaningfulProgress);

    }

    /// <summary>
    /// [1] Sub task is created incrementing ProgressLevel and setting to appropriate MaxProgress;
    ///       Task containing subtask reach end of progress when subtask reach end of its progress
    /// </summary>
}
