/*
 * Data contract for regression model statistics, written as a Statistic element with no XML
 * namespace. Each statistic is a nullable double that is left out of the XML when null, so a
 * missing element reads back as null. Several XML names differ from the property names, such as
 * LOF, AIC, FIT, Fisher_tab and s, so files must use those element names.
 */
using System.Runtime.Serialization;
using RENDALOR.Toolbox.Qsars.Serialization.Common;
using Toolbox.General.Statistics;

namespace RENDALOR.Toolbox.Qsars.Serialization.Regression
{
	/// <summary>
	/// Sdev has no DataMember attribute, so the data contract serializer neither writes nor reads
	/// it, and it is null after a round trip through XML. The other members are placed in their
	/// listed Order.
	/// </summary>
	[DataContract(Name = "Statistic", Namespace = "")]
	public class ToolboxRegressionStatistics : ToolboxQsarStatistics , IToolboxRatioModelStatistics
	{
		/// <inheritdoc cref="IToolboxRatioModelStatistics.R2"/>
		[DataMember(Order = 0, EmitDefaultValue = false, Name = "R2")]
		public double? R2 { get; set; }
		/// <inheritdoc cref="IToolboxRatioModelStatistics.R2adj"/>
		[DataMember(Order = 1, EmitDefaultValue = false, Name = "R2adj")]
		public double? R2adj { get; set; }
		/// <inheritdoc cref="IToolboxRatioModelStatistics.Lof"/>
		[DataMember(Order = 2, EmitDefaultValue = false, Name = "LOF")]
		public double? Lof { get; set; }
		/// <inheritdoc cref="IToolboxRatioModelStatistics.Aic"/>
		[DataMember(Order = 3, EmitDefaultValue = false, Name = "AIC")]
		public double? Aic { get; set; }
		/// <inheritdoc cref="IToolboxRatioModelStatistics.Fit"/>
		[DataMember(Order = 4, EmitDefaultValue = false, Name = "FIT")]
		public double? Fit { get; set; }
		/// <inheritdoc cref="IToolboxRatioModelStatistics.Fisher"/>
		[DataMember(Order = 5, EmitDefaultValue = false, Name = "Fisher")]
		public double? Fisher { get; set; }
		/// <inheritdoc cref="IToolboxRatioModelStatistics.Q2"/>
		[DataMember(Order = 6, EmitDefaultValue = false, Name = "Q2")]
		public double? Q2 { get; set; }
		/// <inheritdoc cref="IToolboxRatioModelStatistics.ConfLevel"/>
		[DataMember(Order = 7, EmitDefaultValue = false, Name = "ConfLevel")]
		public double? ConfLevel { get; set; }
		/// <inheritdoc cref="IToolboxRatioModelStatistics.FisherThreshold"/> 
		[DataMember(Order = 8, EmitDefaultValue = false, Name = "Fisher_tab")]
		public double? FisherThreshold { get; set; }
		/// <inheritdoc cref="IToolboxRatioModelStatistics.SSR"/>
		[DataMember(Order = 9, EmitDefaultValue = false, Name = "SSR")]
		public double? SSR { get; set; }
		/// <inheritdoc cref="IToolboxRatioModelStatistics.S"/> 
		[DataMember(Order = 10, EmitDefaultValue = false, Name = "s")]
		public double? S { get; set; }

		/// <inheritdoc cref="IToolboxRatioModelStatistics.Sdev"/>
		public double? Sdev { get; set; } // does not have a serializer counterpart
	}
}
