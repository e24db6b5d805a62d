/*
 * Base adapter that presents a plugin object to the docking API as an object factory. It forwards
 * identity, capabilities, about data, options, explanation, initialization and extra actions to
 * the wrapped object. When the object lacks a feature, the result falls back to an empty value,
 * except extra action execution, which throws. Subclasses add the factory kind, such as
 * calculators.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.ExtraActions;
using RENDALOR.Toolbox.Interfaces.Extensions;
using RENDALOR.Toolbox.Interfaces.Startup;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects;
using Toolbox.Declarations;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Objects;
using Toolbox.General.Objects;
using Toolbox.General.ExtraAction;

namespace RENDALOR.Toolbox.TbObjectToFactoryWrappers
{
	/// <summary>
	/// Abstract classes, which crates the <see cref="IToolboxObject"/> objects
	/// </summary>
	public abstract class TbObjectToFactoryAbstract
		: ITbObjectFactory, ITbObjectFactoryTunable, ITbObjectFactoryExplain, IObjectWrapper, IExtraActionProvider
	{
		private readonly IToolboxObject _wrapObject;

		public IEnumerable<ExtraActionInfo> GetExtraActions()
		{
			// Returns a copied list, which is empty when the wrapped object provides no extra
			// actions.
			return _wrapObject is IExtraActionProvider extraProvider
				? new List<ExtraActionInfo>(extraProvider.GetExtraActions())
				: new List<ExtraActionInfo>();
		}

		public ExtraActionResult ExecuteExtraAction(IExtraActionParameters parameters)
		{
			if (_wrapObject is IExtraActionProvider extraProvider)
				return extraProvider.ExecuteExtraAction(parameters);
			// This is reached only for objects without extra action support.
			throw new ArgumentException("Object is not an IExtraActionParameters: " + _wrapObject);
		}

		protected TbObjectToFactoryAbstract(IToolboxObject wrapObject)
		{
			_wrapObject = wrapObject;
		}

		public TbObjectFlags Flags => _wrapObject.Capabilities.GetFlags();

		public TbObjectId ObjectId => new TbObjectId(_wrapObject.Caption, _wrapObject.Guid, _wrapObject.Version);
		
		/// <summary>
		/// Null when the wrapped object has no about info.
		/// </summary>
		public TbObjectAbout ObjectAbout => _wrapObject.AboutInfo?.ToTbObjectAbout();

		public string ClientOptionsModule => _wrapObject is ITunableObject tunable ? tunable.ClientOptionsModule : String.Empty;

		public string GetDefaultOptions(ITbWorkTask task)
		{
			// The task must also be an IToolboxTask, or the cast throws InvalidCastException.
			return _wrapObject is ITunableObject tunable ? tunable.GetOptions((IToolboxTask)task) : String.Empty;
		}

		public IReadOnlyList<string> FormatOptions(string options)
		{
			return _wrapObject is ITunableObject tunable ? tunable.FormatOptions(options) : new List<string>();
		}

		public string ClientExplainModule => _wrapObject.ResultsExplainer;

		public virtual bool InitFactory(IList<string> errorLog, ITbInitTask initTask)
		{
			// The same cast rule applies here: initTask must be an IInitTask, and success depends
			// only on the wrapped object's Initialize.
			return _wrapObject.Initialize(errorLog, (IInitTask)initTask);
		}

		/// <summary>
		/// Does nothing, and the wrapped object is not disposed here.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Gets the wrapped object.
		/// </summary>
		/// <value>The origin.</value>
		public IToolboxObject Origin => _wrapObject is IObjectWrapper wrapper ? wrapper.Origin : _wrapObject;
	}
}
