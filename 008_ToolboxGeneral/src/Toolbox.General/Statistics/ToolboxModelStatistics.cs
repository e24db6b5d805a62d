/*
 * Stores nullable training and test set counts for a regression model, with separate proprietary
 * counts and data counts. A null count means the value is unknown, and Clear resets every count to
 * null. The factory keeps one shared instance whose main counts are zero. It also copies any
 * statistics interface into a concrete object, choosing the ratio subclass when the source
 * implements the ratio interface so that its extra values are kept.
 */
using System;
using Toolbox.General.Objects.Qsars;

namespace Toolbox.General.Statistics
{
    /// <summary> Определяет статистику для модели регрессии 
    /// </summary>
    [Serializable]
	public class ToolboxModelStatistics : IToolboxModelStatistics
	{
		private int? _testSetCount;
		private int? _proprietaryTestSetCount;
		private int? _testSetDataCount;
		private int? _trainingSetCount;
		private int? _proprietaryTrainingSetCount;
		private int? _trainingSetDataCount;

		public ToolboxModelStatistics()
		{
			
		}

		/// <summary>
		/// Copies the training and test set counts and data counts. A null other is accepted: the
		/// null-conditional reads leave each of these counts null.
		/// </summary>
		public ToolboxModelStatistics(IToolboxModelStatistics other)
		{
			TrainingSetCount = other?.TrainingSetCount;
			TrainingSetDataCount = other?.TrainingSetDataCount;
			TestSetCount = other?.TestSetCount;
			TestSetDataCount = other?.TestSetDataCount;
		}

		public int? TrainingSetCount
		{
			get { return _trainingSetCount; }
			set { _trainingSetCount = value; }
		}

		public int? ProprietaryTrainingSetCount
		{
			get { return _proprietaryTrainingSetCount; }
			set { _proprietaryTrainingSetCount = value; }
		}

		public int? TrainingSetDataCount
		{
			get { return _trainingSetDataCount; }
			set { _trainingSetDataCount = value; }
		}

		public int? TestSetCount
		{
			get { return _testSetCount; }
			set { _testSetCount = value; }
		}

		public int? ProprietaryTestSetCount
		{
			get { return _proprietaryTestSetCount; }
			set { _proprietaryTestSetCount = value; }
		}

		public int? TestSetDataCount
		{
			get { return _testSetDataCount; }
			set { _testSetDataCount = value; }
		}

		public virtual void Clear()
		{
			TrainingSetCount = null;
			ProprietaryTrainingSetCount = null;
			TrainingSetDataCount = null;

			TestSetCount = null;
			ProprietaryTestSetCount = null;
			TestSetDataCount = null;
		}
	}

	public static class ToolboxStatisticsFactory
	{
		/// <summary>
		/// A single instance created once by the static constructor and shared by all callers. Its
		/// four main counts are 0 rather than null, and its proprietary counts stay null.
		/// </summary>
		public static readonly IToolboxModelStatistics EmptyModelStatistics;

		static ToolboxStatisticsFactory()
		{
			EmptyModelStatistics = new ToolboxModelStatistics()
			                       {
										   TestSetCount = 0,
										   TestSetDataCount = 0,
										   TrainingSetCount = 0,
										   TrainingSetDataCount = 0
			                       };
		}

		
		public static ToolboxModelStatistics GetObject(IToolboxModelStatistics inputStatistics)
		{
			// A source that implements the ratio interface is copied as
			// ToolboxRatioModelStatistics. Anything else, including null, goes through the plain
			// copy constructor, and null yields an object with null counts.
			return inputStatistics is IToolboxRatioModelStatistics ?
				new ToolboxRatioModelStatistics(inputStatistics as IToolboxRatioModelStatistics) :
				new ToolboxModelStatistics(inputStatistics);
		}
	}
}
