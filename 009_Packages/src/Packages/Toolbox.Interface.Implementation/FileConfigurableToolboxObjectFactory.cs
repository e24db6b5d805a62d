using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Startup;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects;
using StructureMap;
using Toolbox.Docking.Api.Objects;
using Toolbox.General.Plugin;


namespace RENDALOR.Toolbox
{
	/// <summary>
	/// Should be implemented by plugins, that are implemented as <see cref="IToolboxObject"/>s, but can do this 
	/// depending on some option data.
	/// </summary>
	public abstract class FileConfigurableToolboxObjectFactory : BaseFileConfigurable, IFileConfigurableToolboxObjectFactory
	{
		/// <summary>
		/// Which objects are built depends on the given file. CanHandleThis is the shared check for
		/// whether a file fits.
		/// </summary>
		public abstract IEnumerable<IToolboxObject> GetObjects(string filename, IContainer container);
	}
}
