using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Startup;
using Toolbox.Docking.Api.Objects;
using Toolbox.General.Plugin;


namespace RENDALOR.Toolbox
{
	/// <summary>
	/// Should be implemented by plugins, that provide one or few (could to be none as well) factories depending
	///  on some option data. To get reference to a <see cref="ITbObjectFactory"/>, use <see cref="IFactoryCreator"/>
	/// 	special method.
	/// </summary>
	public abstract class FileConfigurableFactoriesFactory : BaseFileConfigurable, IFileConfigurableFactoriesFactory
	{
		/// <summary>
		/// The result may hold one, several or no factories for the given file.
		/// </summary>
		public abstract IEnumerable<ITbObjectFactory> GetFactories(string filename);
	}
}
