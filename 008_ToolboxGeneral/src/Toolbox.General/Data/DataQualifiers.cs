using System;

namespace Toolbox.General.Data
{
	/// <summary>
	/// Determines how to interpret floating point values stored in a <see cref="DataRow"/> column.
	/// </summary>
    [Serializable]
    public enum DataQualifier
	{
		/// <summary>
		/// No qualification, equals as qualifier.
		/// </summary>
        None = 0,
		/// <summary>
		/// Qualifies the value as an exact value
		/// </summary>
		Equal = 1,
		/// <summary>
		/// Qualifies the value as less or equal than the value <see cref="DataRow.Value"/>
		/// (= smaller than '', often used to mark experiments below a signal noise).
		/// </summary>
		LessOrEqual = 3,
		/// <summary>
		/// Qualifies the value as smaller than <see cref="DataRow.Value"/>. (&lt;)
		/// </summary>
		Lower = 4,
		/// <summary>
		/// Qualifies the value as greater than <see cref="DataRow.Value"/>. (&gt;)
		/// </summary>
        Greater = 5,
		/// <summary>
		/// Qualifies the value as greater than, or equal to the value <see cref="DataRow.Value"/>.
		/// </summary>
		GreaterOrEqual = 6,
		/// <summary>
		/// Qualifies the value as not equal to the value of <see cref="DataRow.Value"/>.
		/// </summary>
		NotEqual = 7,
		/// <summary>
		/// Qualifies the value as 'approximately' equal (~, ungefähr)
		/// </summary>
		Circa = 8,
		/// <summary>
		/// No member has the value 2 or 9, so casting those numbers gives a qualifier that
		/// Enum.IsDefined rejects. Undefined, LessThanOrEqual, LowerOrEqual, MoreThanOrEqual and
		/// EqualTo only alias existing values, so ToString on those values may return either name.
		/// </summary>
		ClosedRange = 10,
		/// <summary>
		/// Qualifies the value as lower than the minimum of a range (below the range).
		/// </summary>
		LowerThanMinimum = 11,
		/// <summary>
		/// Qualifies the value as greater than the maximum of a range (above the range).
		/// </summary>
		GreaterThanMaximum = 12,
		/// <summary>
		/// No qualification: the same as <see cref="None"/>.
		/// </summary>
		Undefined = None,
		/// <summary>
		/// The same as <see cref="LessOrEqual"/> (&lt;=).
		/// </summary>
		LessThanOrEqual = LessOrEqual,
		/// <summary>
		/// The same as <see cref="LessOrEqual"/> (&lt;=).
		/// </summary>
		LowerOrEqual = LessOrEqual,
		/// <summary>
		/// The same as <see cref="GreaterOrEqual"/> (&gt;=).
		/// </summary>
		MoreThanOrEqual = GreaterOrEqual,
		/// <summary>
		/// The same as <see cref="Equal"/>.
		/// </summary>
		EqualTo = Equal,
	}

	/// <summary>
	/// Stores the way how the data was created.
	/// </summary>
	[Serializable]
	public enum DataType
	{
		/// <summary>
		/// NotDefined shares 0 with Undefined, and DataPoint shares 1 with Measured. Compare values
		/// rather than names, because ToString on a shared value may return either one.
		/// </summary>
		Undefined							 = 0,
		Measured							 = 1,
		PredictionReadAcross				 = 2,
		PredictionSimpleReadAcross			 = 3,
		PredictionTrendAnalysis				 = 4,
		PredictionQsar						 = 5,
		PredictionIndependentMoa			 = 6,
		PredictionSimilarMoa				 = 7,
		/// <summary>
		/// A measured value used in prediction - created via the QsarData table or a qsar measured descriptor.
		/// </summary>
		QsarMeasured						 = 8,
		/// <summary>
		/// Numbers are explicit and the enum is Serializable, so new members should take numbers
		/// after 10 instead of renumbering these.
		/// </summary>
		MeasuredBySmiles					 = 9,
		Calculated							 = 10,
		/// <summary>
		/// The same as <see cref="Undefined"/>.
		/// </summary>
		NotDefined							 = Undefined,
		/// <summary>
		/// A data point of a database: the same as <see cref="Measured"/>.
		/// </summary>
		DataPoint							 = Measured,
	}

	/// <summary>
	/// Contains string constants for matching the measured data within scripts and xml-files (e.g. NetSerializer files)
	/// in optimized way.
	/// </summary>
	/// <remarks>
	/// You can use these constants in portable <see cref="System.IEquatable{T}"/> comparison functions in order
	/// to assign the column identifier into the constant values at their compile time.
	/// </remarks>
	public static class MeasuredDataTypeConsts
	{
		/// <summary>
		/// Each value equals its member name. Changing the text stops it matching names already
		/// written in scripts or XML files, and being const it is compiled into callers.
		/// </summary>
		public const string MeanValue = "MeanValue";
		public const string MaxValue = "MaxValue";
		public const string MinValue = "MinValue";
		public const string MinQualifier = "MinQualifier";
		public const string MaxQualifier = "MaxQualifier";
		public const string MeanQualifier = "MeanQualifier";
		public const string Unit = "Unit";
		public const string ScaleValue = "ScaleValue";
		public const string Scale = "Scale";
	}

	/// <summary>
	/// Defines the structure and action to be taken for the declared data structure.
	/// </summary>
	public enum SubstanceMode {
		/// <summary>
		/// The algorithm considers the same structures with the same valence and charge as the equal ones.
		/// </summary>
		BySubstance,
		/// <summary>
		/// The algorithm exactly interpretes the way how the structure was drawn. In case that the manner
		/// how two structures were drawn was different, it considers these structures as different and thus
		/// allows to store all the drawings separately.
		/// </summary>
		BySmiles,
		/// <summary>
		/// Chemicals without a structure of their own (lists by name): the same as <see cref="BySubstance"/>.
		/// </summary>
		ByName = BySubstance
	}

}
