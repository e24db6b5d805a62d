/*
 * Base for plugin factories that decide from a file whether they can handle it. A helper detects
 * plugin configuration files by their header.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using Toolbox.General.Plugin;

namespace RENDALOR.Toolbox
{
	/// <summary>
	/// Base class for <see cref="IFileConfigurableFactoriesFactory"/> and <see cref="IFileConfigurableToolboxObjectFactory"/> 
	/// implementation.
	/// </summary>
	public abstract class BaseFileConfigurable
	{
		public abstract bool CanHandleThis(string filename, out string caption);

		protected static bool IsPluginConfig(string filename, out PluginConfigHeader header)
		{
			header = null;
			try
			{
				using (var reader = XmlReader.Create(new StringReader(File.ReadAllText(filename))))
				{
					// The header element may sit at any depth, and the serializer is given that
					// element's own namespace.
					if (!reader.ReadToDescendant("PluginConfigHeader")) return false;
					var deserializer = new DataContractSerializer(typeof(PluginConfigHeader), "PluginConfigHeader", reader.NamespaceURI);
					header = (PluginConfigHeader) deserializer.ReadObject(reader);
					return true;
				}
			}
			catch (Exception)
			{
				// Any failure, such as an unreadable file or malformed XML, returns false, and
				// header stays null because it is set only on success.
				return false;
			}
		}
	}
}
