/*
 * Merges the metabolites of several metabolism results into one list and drops duplicates using
 * StructureComparer. Only the resulting count is sent on for transport.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.CS.Declarations.Results;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Profiling
{
    public class AggregatedMetabolismResult : AggreagatedResult<IMetabolismResult>, IMetabolismResult
    {
        /// <summary>
        /// This list is rebuilt on every read, so each access enumerates all Values again and
        /// allocates a new list.
        /// </summary>
        public IReadOnlyList<IStructure> Metabolites => Values.SelectMany(metabolismResult => metabolismResult.Metabolites)
		  .Distinct(new StructureComparer()).ToList();

	    public ToolboxMetabolismResult GetTransportResult()
	    {
		    return new ToolboxMetabolismResultCount((ushort)Metabolites.Count);
	    }
    }
}
