/*
 * Exception type that passes only a caller-supplied message to Exception.
 */
using System;

namespace RENDALOR.Toolbox.Interfaces.Exceptions
{
	public class CalculationException: Exception
	{
		public CalculationException(string message): base(message)
		{
		}
	}
}
