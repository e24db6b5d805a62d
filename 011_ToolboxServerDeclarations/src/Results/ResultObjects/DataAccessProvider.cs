/*
 * A result provider whose only usable members are its caption and CanWorkDirectly; transfer,
 * statistics and result production all throw, so it serves as a named provider object rather than
 * a producer of results.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders;
using RENDALOR.Toolbox.Interfaces.Chemicals;


namespace RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects
{
    public class DataAccessProvider : ResultProvider
    {
        public override string Caption { get; }

        public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList,
            TreeNodeTransporter nodeTransporter)
        {
            throw new InvalidOperationException("DataAccessProvider should not be transferred");
        }

        public override NodeStatistic GetNodeStatistic(AbstractListContainer forList)
        {
            throw new InvalidOperationException("DataAccessProvider.GetNodeStatistic should not be called!");
        }

        /// <summary>
        /// Throws AmbiguousMatchException on every call and leaves the results dictionary
        /// untouched, so callers that iterate providers must not route this one into result
        /// production.
        /// </summary>
        public override void GetResults(IDomainTask task, StructureList chemList, bool aggregated,
            IDictionary<IStructure, List<ToolboxResult>> results)
        {
            throw new System.Reflection.AmbiguousMatchException(
                "DataAccessProvider should not be used to produce ToolboxResult.\nUse it just as key for accessing result buckets");
        }

        public override bool CanWorkDirectly(IStructure structure, IDomainTask myTask )
        {
            return true;
        }

        /// <summary>
        /// Passes null to the base constructor; Caption is get-only and fixed here.
        /// </summary>
        public DataAccessProvider(string caption) : base(null)
        {
            Caption = caption;
        }
    }
}
