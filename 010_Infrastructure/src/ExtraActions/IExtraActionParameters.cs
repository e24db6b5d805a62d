using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.EndpointTree;
using Toolbox.General.ExtraAction;
using Toolbox.General.Objects;
using Toolbox.General.Substance;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;

namespace RENDALOR.Toolbox.Interfaces.ExtraActions
{
	/// <summary>
	/// Standard parameters of the extra GUI action's click execute. 
	/// </summary>
	public interface IExtraActionParameters
	{
		/// <summary>
		/// Info on the activate GUI action.
		/// </summary>
		ExtraActionInfo ActivateAction { get; }
		/// <summary>
		/// The payload returned by the activate action, can be anything.
		/// </summary>
		string Payload { get; }
		/// <summary>
		/// The current chemical list.
		/// </summary>
		IStructureList ChemList { get; }
		/// <summary>
		/// The current chemical structure.
		/// </summary>
		IStructure Structure { get; }
        /// <summary>
        /// Provides all implied information of the task.
        /// </summary>
        IToolboxTask ActionTask { get; }

        /// <summary>
        /// Zero if the GUI action is triggered by the button-click.
        /// For keyboard shortcuts, contains the id of the command handler (the id used in CreateInput method).
        /// </summary>
        int Command { get; }
	}
}
