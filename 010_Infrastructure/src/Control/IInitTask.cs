using System;
using Toolbox.Docking.Api.Control;
using Toolbox.General.Substance;

namespace RENDALOR.Toolbox.Interfaces.Control
{
	/// <summary>
	/// Provides initial task object
	/// </summary>
	public interface IInitTask: ITbInitTask, IDisposable
	{
		/// <summary>
		/// Creates a new sup-task
		/// </summary>
		IInitTask CreateSubTask(string subTaskCaption, int subTaskMaxProgress, bool meaningfulProgress);

	    /// <summary>
	    /// Accessor to Toolbox catalog, which is used to get information about objects and to get instances of Toolbox object to be used in other code
	    /// </summary>
	    IObjectsCatalog ObjectCatalog { get; }
	}
}
