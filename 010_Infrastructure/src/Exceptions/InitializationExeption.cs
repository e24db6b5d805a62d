/*
 * Exception type that passes only a caller-supplied message to Exception.
 */
using System;

namespace RENDALOR.Toolbox.Interfaces.Exceptions
{
	public class InitializationExeption: Exception
	{
		public InitializationExeption(string message): base(message)
		{ }
	}
}
