using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.Qsars.Serialization.Common
{
	/// <summary>
	/// Represents a loose chemical set.
	/// </summary>
	[CollectionDataContract(Name = "ChemicalSet", ItemName = "Chemical", Namespace = "")]
	public class QsarSetSerializable : List<QsarChemicalSerializable>
	{
	}
}
