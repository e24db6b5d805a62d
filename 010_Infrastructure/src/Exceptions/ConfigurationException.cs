/*
 * Serializable exception that passes a caller-supplied message straight to Exception.
 */
using System;

namespace RENDALOR.Toolbox.Interfaces.Exceptions
{
	[Serializable]
	public class ConfigurationException : Exception
	{
		public ConfigurationException(string message) : base(message)
		{ }
	}
}
