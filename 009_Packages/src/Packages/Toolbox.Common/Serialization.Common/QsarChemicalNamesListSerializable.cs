/*
 * Serializes a chemical's names as a plain list of strings, each written as a Name element with no
 * XML namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.Qsars.Serialization.Common
{
	/// <summary>
	/// Represents list of names of chemical
	/// </summary>
	[CollectionDataContract(ItemName = "Name", Namespace = "")]
	public class QsarChemicalNamesListSerializable : List<string>
	{
		public QsarChemicalNamesListSerializable()
		{
		}

		/// <summary>
		/// Copies the given names in their order.
		/// </summary>
		public QsarChemicalNamesListSerializable(IEnumerable<string> names)
			: base(names)
		{
		}
	}
}
