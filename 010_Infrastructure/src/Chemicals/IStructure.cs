using System;
using Toolbox.General.Substance;

namespace RENDALOR.Toolbox.Interfaces.Chemicals
{
	/// <summary>
	/// Provides information about one chemical substance.
	/// </summary>
	public interface IStructure: ITypedChemical
	{
		/// <summary>
		/// Returns chemical data independent on any tautomeric or conformer structures
		/// </summary>
		Guid UniqueId { get; }
	}
}
