/*
 * Base for tree nodes that only group others. GetResults adds nothing to the results dictionary,
 * and CanWorkDirectly answers true for any structure and task. Both constructors pass straight to
 * ResultProvider.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders
{
    /// <summary>
    /// A tree node that only groups other nodes: it gives no results of its own.
    /// </summary>
    public abstract class NoResultProvider : ResultProvider
    {
        protected NoResultProvider(ResultProvider parent)
            : base(parent)
        {
        }

        protected NoResultProvider(ResultProvider copyFrom, ResultProvider newParent)
            : base(copyFrom, newParent)
        {
        }

        /// <summary>
        /// Leaves the dictionary untouched: entries already there stay, and no chemical gets an
        /// entry from this node.
        /// </summary>
        public override void GetResults(IDomainTask task, StructureList chemList, bool aggregated, IDictionary<IStructure, List<ToolboxResult>> results)
        {
        }

        public override bool CanWorkDirectly(IStructure structure, IDomainTask myTask)
        {
            return true;
        }
    }
}
