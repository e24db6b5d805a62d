/*
 * Holds a prediction workflow's type, title, descriptive info and batch-mode flag as a
 * serialisable settable record. Both constructors fill the first three through Initialize; batch
 * mode starts as false.
 */
using System;

namespace Toolbox.General.Predictions
{
	[Serializable]
	public class ToolboxPredictionWorkflow
	{
		private PredictionWorkflowType _workflowType;
		private bool _isBatchMode;
		private string _workflowTitle;
		private string _workflowInfo;

		public PredictionWorkflowType WorkflowType
		{
			get { return _workflowType; }
			set { _workflowType = value; }
		}

		public string WorkflowTitle
		{
			get { return _workflowTitle; }
			set { _workflowTitle = value; }
		}

		public string WorkflowInfo
		{
			get { return _workflowInfo; }
			set { _workflowInfo = value; }
		}

		public bool IsBatchMode
		{
			get { return _isBatchMode; }
			set { _isBatchMode = value; }
		}

		#region Конструкторы

		/// <summary>
		/// Shared by both constructors. It does not touch _isBatchMode, which keeps its default of
		/// false.
		/// </summary>
		private void Initialize(PredictionWorkflowType type, string title, string info)
		{
			_workflowType = type;
			_workflowTitle = title;
			_workflowInfo = info;
		}

		/// <summary>
		/// Uses the obsolete Default type with empty title and info, so Abbrevition on a fresh
		/// instance returns an empty string.
		/// </summary>
		public ToolboxPredictionWorkflow()
		{
			Initialize(PredictionWorkflowType.Default, "", "");
		}

		public ToolboxPredictionWorkflow(PredictionWorkflowType type, string title, string info)
		{
			Initialize(type, title, info);
		}


		#endregion
	}
}
