/*
 * Data contract for a training set read from file, written as TrainingSet with no XML namespace.
 * It shares the first five text members, ChemicalSet and FileSource with the test set, with
 * validation text fields in between.
 */
using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.Qsars.Serialization.Common
{
	/// <summary>
	/// This class purpose is to receive reference chemical set from file.
	/// </summary>
	[DataContract(Name = "TrainingSet", Namespace = "")]
	public class QsarTrainingSetSerializable : IQsarChemicalSetSerializable
	{
		[DataMember(Order = 0, EmitDefaultValue = false)]
		public string Availability { get; set; }

		[DataMember(Order = 1, EmitDefaultValue = false)]
		public string Information { get; set; }

		[DataMember(Order = 2, EmitDefaultValue = false)]
		public string DescriptorsDataDescription { get; set; }

		[DataMember(Order = 3, EmitDefaultValue = false)]
		public string ResponseDataDescription { get; set; }

		[DataMember(Order = 4, EmitDefaultValue = false)]
		public string OtherInfo { get; set; }

		/// <summary>
		/// DataPreprocessing through Other are text fields used only by training sets, and like the
		/// others they are omitted from the XML when null.
		/// </summary>
		[DataMember(Order = 5, EmitDefaultValue = false)]
		public string DataPreprocessing { get; set; }

		[DataMember(Order = 6, EmitDefaultValue = false)]
		public string GoodnessOfFit { get; set; }

		[DataMember(Order = 7, EmitDefaultValue = false)]
		public string LeaveOneOutCrossValidation { get; set; }

		[DataMember(Order = 8, EmitDefaultValue = false)]
		public string LeaveManyOutCrossValidation { get; set; }

		[DataMember(Order = 9, EmitDefaultValue = false)]
		public string YScrambling { get; set; }

		[DataMember(Order = 10, EmitDefaultValue = false)]
		public string Bootstrap { get; set; }

		[DataMember(Order = 11, EmitDefaultValue = false)]
		public string Other { get; set; }

		/// <summary>
		/// ChemicalSet has no EmitDefaultValue false, so it is written even when null, at Order 12.
		/// </summary>
		[DataMember(Order = 12)]
		public QsarSetSerializable ChemicalSet { get; set; }

		[DataMember(Order = 13, EmitDefaultValue = false)]
		public string FileSource { get; set; }
	}
}
