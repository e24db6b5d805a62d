using System.Collections.Generic;
using Toolbox.Docking.Api.Objects;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects;
using RENDALOR.Toolbox.Interfaces.Control;

namespace RENDALOR.Toolbox.Interfaces
{
	/// <summary>
	/// Interface to wrapper factory object
	/// </summary>
	public interface IWrapperFactory: ITbObjectFactory
	{
		/// <summary>
		/// Requests wrapper to
		/// query all registered objects for methods they support
		/// and filter them by given capabilities
		/// </summary>
		void InitFromOthers(IReadOnlyList<IToolboxObject> registeredObjects);
	}
}
