/*
 * Turns one deserialized chemical into API chemicals, one for each combination of a single
 * endpoint value with a single value from each descriptor calculator. Every result shares the same
 * CAS number, names and SMILES, and the combinations are walked like an odometer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Toolbox.Docking.Api.Chemical;
using Toolbox.Docking.Api.Data;
using RENDALOR.Tools.IDNumbers;

namespace RENDALOR.Toolbox.Qsars.Serialization.Common
{
	/// <summary>
	/// This class purpose is to have serializble QSAR Chemical, in a serializable format
	/// </summary>
	[DataContract(Name = "Chemical", Namespace = "")]
	public class QsarChemicalSerializable
	{
		[DataMember(Name = "Names", Order = 0)]
		public QsarChemicalNamesListSerializable ChemNames { get; set; }

		[DataMember(Name = "Cas", Order = 1)]
		public string Cas { get; set; }

		[DataMember(Name = "Smiles", Order = 2)]
		public string Smiles { get; set; }

		[DataMember(Name = "DescriptorsData", Order = 3)]
		public QsarDescriptorListSerializable CalculatorsData { get; set; }

		[DataMember(Name = "EndpointData", Order = 4)]
		public QsarDescriptorSerializable EndpointData { get; set; }

		/// <summary>
		/// Converts this instance to a collection of <see cref="ChemicalWithData"/> instances
		/// </summary>
		public IEnumerable<ChemicalWithData> ToApiChemicalWithData()
		{
			var ret = new List<ChemicalWithData>();
			// Hyphens are removed before parsing, and a number that cannot be parsed becomes 0.
			var casself = Cas.Replace("-", string.Empty);
			if (!CasNumber.TryParse(casself, out var casInt))
				casInt = 0;

			// Position 0 holds the endpoint values and position i+1 holds the values of calculator
			// i, matching the positions in indexes.
			var lists = new List<List<SerializableScalarData>> { EndpointData.DataList.ToList() };
			lists.AddRange(this.CalculatorsData.Select(cd => cd.DataList.ToList()));

			//sanity check, although, every chemical should have all results by this point
			var indexes = new int[CalculatorsData.Count + 1];
			for (int i = 0; i < indexes.GetLength(0); i++)
				indexes[i] = 0;

			// n is the digit being advanced, starting from the last calculator.
			int n = indexes.GetLength(0) - 1;
			do
			{
				// With no endpoint values, the chemical carries a null endpoint.
				var endpointData = lists[0].Count > 0
					? new TbDescribedData(new TbData(lists[0][indexes[0]].ToTbScalarData()),
						null)
					: null;
				var calcdata = new List<TbDescribedData>();
				for (int i = 0; i < this.CalculatorsData.Count; i++)
				{
					var lst = lists[i + 1];
					// An empty calculator list is skipped, so calcdata can hold fewer entries than
					// there are calculators.
					if (lst.Count <= indexes[i + 1])
					{
						continue;
					}

					var dataItem = lst[indexes[i + 1]];
					calcdata.Add(new TbDescribedData(new TbData(dataItem.ToTbScalarData()), null));
				}

				ret.Add(new ChemicalWithData(casInt, this.ChemNames, this.Smiles, calcdata.ToArray(), endpointData));

				bool done;
				do
				{
					done = false;
					indexes[n] += 1;
					// When a digit runs past its list, it and all later digits reset to 0 and the
					// previous digit advances. An empty list counts as one slot, so 2 endpoint
					// values with calculators of 3 and 0 values give 2×3×1 = 6 chemicals.
					if (indexes[n] >= lists[n].Count)
					{
						done = true;
						n--;
						for (int i = n + 1; i < lists.Count; i++)
						{
							indexes[i] = 0;
						}
					}

				} while (done && n >= 0);
				if (n >= 0)
					n = indexes.GetLength(0) - 1;
			} while (n >= 0);

			return ret;
		}
	}
}
