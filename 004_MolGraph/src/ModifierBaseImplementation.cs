/*
 * Base for graph modifiers that carry a name and revision and derive a stable version identity
 * from them. The version string joins name, runtime type and revision with tabs. Its 16-byte MD5
 * digest becomes a Guid that is cached on first use. Subclasses supply Modify and Description.
 */
using RENDALOR.MolGraph.Declarations;
using System;
using System.Security.Cryptography;
using System.Text;

namespace RENDALOR.MolGraph
{
	public abstract class ModifierBaseImplcs : IModifyAtomAdjacentContainer
	{
		public int Revision { get; }
		private Guid _versionUid = Guid.Empty;

		protected ModifierBaseImplcs(string name, int revision)
		{
			this.Name = name;
			this.Revision = revision;
		}
		public Guid VersionId => this.GetUidVersion();
		public abstract void Modify(IEditableAtomsGraph container);
		public string Version => GetVersionString();
		public string Name { get; }
		private string GetVersionString()
		{
			return this.Name + "\t" + GetType() + "\t revision: " + this.Revision;
		}
		public abstract string Description();

		private Guid GetUidVersion()
		{
			// An empty Guid marks the value as not yet computed.
			if (this._versionUid != Guid.Empty)
				return this._versionUid;
			var versionId = GetVersionString();
			using (var md5 = MD5.Create())
			{
				var guidHash = md5.ComputeHash(Encoding.Default.GetBytes(versionId));
				this._versionUid = new Guid(guidHash);
			}
			return this._versionUid;
		}
		
		
	}
}
