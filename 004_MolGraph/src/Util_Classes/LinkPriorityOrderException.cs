/*
 * Exception thrown when link priorities cannot be ordered because groups tie in priority.
 */
using System;

namespace RENDALOR.MolGraph
{
	[Serializable]
	public class LinkPriorityOrderException: Exception 
	{
		public LinkPriorityOrderException() : base("Failed to determine link priority order due to the presence of groups with equal priority.")
		{
		}
	}
}
