/*
 * Base implementation of a plugin object that stores its caption, identifier, version and
 * capabilities. Subclasses can record creation errors, which make Initialize report failure.
 */
using System;
using System.Collections.Generic;
using Toolbox.General.Objects;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects;
using Toolbox.Declarations;

namespace RENDALOR.Toolbox
{
	/// <summary>
	/// This implementation provide default implementation for all interfaces, which are necessary to succesfully register 
	/// it, and to create all objects, wrapped by the factory.
	/// </summary>
	public abstract class ToolboxObject : IToolboxObject
	{
		protected readonly ToolboxObjectCapabilities _capabilities;

		public string Caption { get; protected set; }

		private System.Guid _guid;

		public virtual Guid Guid
		{
			get =>
				_guid;
			protected set
			{
				_guid = value;
			}
		}

		public Version Version { get; protected set; }

		public string ResultsExplainer { get; protected set; }

		public IToolboxObjectCapabilities Capabilities => _capabilities;
		
		/// <summary>
		/// Stays null until the first error is recorded, so null means no errors.
		/// </summary>
		private List<string> _createErrors;
		
		public virtual bool Initialize(IList<string> errorLog, IInitTask initTask)
		{
			// Returns false once any creation error has been recorded. The messages are not copied
			// into errorLog, and initTask is not used.
			return _createErrors == null;
		}

		protected void AddCreateErrors(string err)
		{
			if (_createErrors == null)
				_createErrors = new List<string>();

			_createErrors.Add(err);
		}

		protected ToolboxObject(string caption, Guid guid, Version version, bool workWithMixtures, bool workWithTautomericSets, bool isThreadSafe)
		{
			_guid = guid;
			Caption = caption;
			Version = version;
			// This constructor leaves CanBeDeleted at false.
			_capabilities = new ToolboxObjectCapabilities(workWithMixtures, workWithTautomericSets, isThreadSafe);
		}
		
		/// <inheritdoc />
		public virtual ITbObjectAbout AboutInfo => ToolboxObjectAbout.NotImplemented(this);
	}
}
