using System.Collections.Generic;
using Toolbox.General.ChemicalList;

namespace RENDALOR.Toolbox.Interfaces.Chemicals
{
	/// <summary>
	/// Stores chemical list create options
	/// </summary>
	public interface IListCreationOptions
	{
		/// <summary>
		/// Caption of the list
		/// </summary>
		string Caption { get; }

		/// <summary>
		/// Detailed caption of the list
		/// </summary>
		string ListCaption { get; set; }
			
		/// <summary>
		/// Type of the list
		/// </summary>
		ChemListType ListType { get; }

		/// <summary>
		/// Creation purpose of list
		/// </summary>
		ListCreatePurpose Purpose { get; }

		/// <summary>
		/// Parent lists
		/// </summary>
		IReadOnlyList<IListCreationOptions> Parents { get; }

		/// <summary>
		/// History - i.e. sequence of lists handed to PassQuery
		/// </summary>
		IReadOnlyList<IListCreationOptions> History { get; }
	}
}
