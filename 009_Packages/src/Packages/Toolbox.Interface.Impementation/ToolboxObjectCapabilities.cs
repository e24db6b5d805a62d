using RENDALOR.Toolbox.Interfaces.ToolboxObjects;

namespace RENDALOR.Toolbox
{
	/// <summary>
	/// Represents all kind of properties provided by different plugins
	/// </summary>
	public class ToolboxObjectCapabilities : IToolboxObjectCapabilities
	{
		public ToolboxObjectCapabilities()
		{
		}

		/// <summary>
		/// canBeDeleted defaults to false.
		/// </summary>
		public ToolboxObjectCapabilities(bool workWithMixtures, bool workWithTautomericSets, bool isThreadSafe, bool canBeDeleted = false)
			: this()
		{
			WorkWithMixtures = workWithMixtures;
			WorkWithTautomericSets = workWithTautomericSets;
			IsThreadSafe = isThreadSafe;
			CanBeDeleted = canBeDeleted;
		}

		/// <inheritdoc cref="IToolboxObjectCapabilities"/>
		public bool WorkWithMixtures { get; set; }

		/// <inheritdoc cref="IToolboxObjectCapabilities"/>
		public bool WorkWithTautomericSets { get; set; }

		/// <inheritdoc cref="IToolboxObjectCapabilities"/>
		public bool IsThreadSafe { get; set; }

		/// <inheritdoc cref="IToolboxObjectCapabilities"/>
		public bool CanBeDeleted { get; set; }
	}
}
