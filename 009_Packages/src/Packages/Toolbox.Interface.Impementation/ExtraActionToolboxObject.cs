using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.ExtraActions;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects;
using Toolbox.General.ExtraAction;

namespace RENDALOR.Toolbox
{
	/// <summary>
	/// Base class, which provides automatic extra action interface implementation for all inheritors. <para/>
	/// Extra actions are plugin-specific features for some advanced uses, mostly used by UI-applications for advanced
	/// visualization or feature-specific presentations.
	/// </summary>
	public class ExtraActionToolboxObject : ToolboxObject, IExtraActionProvider
	{
		/// <summary>
		/// The default knows no actions and throws for any request. Subclasses that list actions
		/// must override this too.
		/// </summary>
		public virtual ExtraActionResult ExecuteExtraAction(IExtraActionParameters parameters)
		{
			throw new InvalidOperationException($"{Caption} executes an unknown extra action: {parameters.ActivateAction}");
		}

		/// <summary>
		/// By default no extra actions are offered.
		/// </summary>
		public virtual IEnumerable<ExtraActionInfo> GetExtraActions()
		{
			yield break;
		}

		public ExtraActionToolboxObject(string caption, Guid guid, Version version, bool workWithMixtures,
			bool workWithTautomericSets,
			bool isThreadSafe) : base(caption, guid, version, workWithMixtures, workWithTautomericSets, isThreadSafe)
		{
		}
	}
}
