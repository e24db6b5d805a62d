using System;
using System.Collections.Generic;
using Toolbox.General.ChemicalList;

namespace RENDALOR.Toolbox.Interfaces.Chemicals
{
	/// <summary>
	/// Provides class to handle information about list of chemical structures.
	/// </summary>
	public interface IStructureList: IReadOnlyList<IStructure>
    {
		/// <summary>
		/// Provides creation and history information about the chemical list.
		/// </summary>
	    IListCreationOptions CreateOptions { get; }

	    /// <summary>
	    /// returns the index of the structure in the list given by its GUID
	    /// </summary>
		int GetIndexById(Guid id);

	    /// <summary>
	    /// returns the index of the structure which is the equal to the given one
	    /// </summary>
		int GetIndexByStruc(IStructure struc);
    }	
}
