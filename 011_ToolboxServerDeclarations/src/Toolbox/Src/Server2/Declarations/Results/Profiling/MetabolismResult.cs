/*
 * Holds a fixed set of metabolites, copied into an array at construction and exposed read-only.
 * Only the metabolite count is reported for transport.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.CS.Declarations.Results;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Profiling
{
	public class MetabolismResult : IMetabolismResult
	{
		private readonly IStructure[] _metabolites;

		public IReadOnlyList<IStructure> Metabolites => _metabolites;

		public ToolboxMetabolismResult GetTransportResult()
		{
		    return new ToolboxMetabolismResultCount((ushort)Metabolites.Count);
		}

		public MetabolismResult(IEnumerable<IStructure> metabolites)
		{
			// ToArray takes a snapshot, so later changes to the source sequence do not show here.
			_metabolites = metabolites.ToArray();
		}
	}
}
