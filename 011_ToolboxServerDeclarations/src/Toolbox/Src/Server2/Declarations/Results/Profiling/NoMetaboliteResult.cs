/*
 * Represents a metabolism result with no metabolites, carrying a remark that is passed on in the
 * transport result. Instances are cached per remark in one shared concurrent dictionary, so equal
 * remarks get the same object.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.CS.Declarations.Results;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Profiling
{
	public class NoMetaboliteResult : IMetabolismResult
	{
		/// <summary>
		/// This empty list is shared by every instance, so all callers receive the same list
		/// object.
		/// </summary>
		private static readonly List<IStructure> EmptyList = new List<IStructure>();
		private static readonly ConcurrentDictionary<string, NoMetaboliteResult> ReadyResults=new ConcurrentDictionary<string, NoMetaboliteResult>();

		public readonly string Remark;

		public IReadOnlyList<IStructure> Metabolites => EmptyList;

		public ToolboxMetabolismResult GetTransportResult()
		{
		    return new ToolboxMetabolismResultNoMetbolites(Remark);
		}

		private NoMetaboliteResult(string remark)
		{
			Remark = remark;
		}

		public static NoMetaboliteResult CreateNoMetaboliteResult(string remark)
		{
			// A new instance is built before each lookup; if the remark is already cached,
			// GetOrAdd returns the cached one and the new one is dropped. A null remark throws, as
			// it does for any ConcurrentDictionary key.
			return ReadyResults.GetOrAdd(remark,new NoMetaboliteResult(remark));
		}
	}
}
