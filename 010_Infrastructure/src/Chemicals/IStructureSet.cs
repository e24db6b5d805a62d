using System.Collections.Generic;

namespace RENDALOR.Toolbox.Interfaces.Chemicals
{
	/// <summary>
	/// A structure made of other structures (tautomeric set, mixture, metabolic set): it is one structure and
	/// enumerates its members.
	/// </summary>
	public interface IStructureSet : IStructure, IEnumerable<IStructure>
	{
	}
}
