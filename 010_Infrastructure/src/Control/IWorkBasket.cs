using Toolbox.Docking.Api.Control;

namespace RENDALOR.Toolbox.Interfaces.Control
{
	/// <summary>
	/// Structure request store
	/// </summary>
	public interface IWorkBasket : ITbBasket
	{
		/// <summary>
		/// Accessor to the task, which accepts this basket
		/// </summary>
		IToolboxTask OwnerTask { get; }

		/// <summary>
		/// Creates a sub-basket with modified target
		/// </summary>
		IWorkBasket SubBasket(Chemicals.IStructure newTarget);

		/// <summary>
		/// The structure this basket carries. It is kept apart from TargetStructure, which
		/// SubBasket can change.
		/// </summary>
		Chemicals.IStructure Structure { get; }

		/// <summary>
		/// Target structure
		/// </summary>
		Chemicals.IStructure TargetStructure { get; }
	}
}
