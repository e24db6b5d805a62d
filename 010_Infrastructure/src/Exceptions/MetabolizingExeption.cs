/*
 * Exception type that passes only a caller-supplied message to Exception.
 */
using System;

namespace RENDALOR.Toolbox.Interfaces.Exceptions
{
	public class MetabolizingExeption: Exception
	{
		public MetabolizingExeption(string message): base(message)
		{ }
	}
}
