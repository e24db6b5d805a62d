/*
 * TimeoutException that keeps the object being worked on when it was raised.
 */
using System;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.Interfaces.Exceptions
{
	[Serializable]
	public class ToolboxTimeoutException : TimeoutException
	{
		public ToolboxTimeoutException(IToolboxObjectId workingObject)
		{
			WorkingObject = workingObject;
		}

		public IToolboxObjectId WorkingObject { get; }

		/// <summary>
		/// Built on each read from WorkingObject's Caption, replacing the base message.
		/// </summary>
		public override string Message => $"Timeout while working: {WorkingObject.Caption}";
	}
}
