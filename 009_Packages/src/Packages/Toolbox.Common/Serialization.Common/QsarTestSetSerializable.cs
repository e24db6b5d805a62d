/*
 * Data contract for a test set read from file, written as TestSet with no XML namespace:
 * descriptive text fields, then the chemicals, then the source file name. Text members marked
 * EmitDefaultValue false are left out of the XML when null, while ChemicalSet is always written.
 */
using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.Qsars.Serialization.Common
{
	/// <summary>
	/// This class purpose is to receive test chemical set from file.
	/// </summary>
	[DataContract(Name = "TestSet", Namespace = "")]
	public class QsarTestSetSerializable : IQsarChemicalSetSerializable
	{
		/// <inheritdoc cref="IQsarChemicalSetSerializable"/>
		[DataMember(Order = 0, EmitDefaultValue = false)]
		public string Availability { get; set; }

		/// <inheritdoc cref="IQsarChemicalSetSerializable"/>
		[DataMember(Order = 1, EmitDefaultValue = false)]
		public string Information { get; set; }

		/// <inheritdoc cref="IQsarChemicalSetSerializable"/>
		[DataMember(Order = 2, EmitDefaultValue = false)]
		public string DescriptorsDataDescription { get; set; }

		/// <inheritdoc cref="IQsarChemicalSetSerializable"/>
		[DataMember(Order = 3, EmitDefaultValue = false)]
		public string ResponseDataDescription { get; set; }

		/// <inheritdoc cref="IQsarChemicalSetSerializable"/>
		[DataMember(Order = 4, EmitDefaultValue = false)]
		public string OtherInfo { get; set; }

		/// <summary>
		/// Design through Comments are specific to test sets, and the serializer places members by
		/// Order, so these fall between OtherInfo and ChemicalSet.
		/// </summary>
		[DataMember(Order = 5, EmitDefaultValue = false)]
		public string Design { get; set; }

		[DataMember(Order = 6, EmitDefaultValue = false)]
		public string Statistic { get; set; }

		[DataMember(Order = 7, EmitDefaultValue = false)]
		public string Assessment { get; set; }

		[DataMember(Order = 8, EmitDefaultValue = false)]
		public string Comments { get; set; }


		/// <inheritdoc cref="IQsarChemicalSetSerializable"/>
		[DataMember(Order = 9)]
		public QsarSetSerializable ChemicalSet { get; set; }

		/// <inheritdoc cref="IQsarChemicalSetSerializable"/>
		[DataMember(Order = 10, EmitDefaultValue = false)]
		public string FileSource { get; set; }
	}
}
