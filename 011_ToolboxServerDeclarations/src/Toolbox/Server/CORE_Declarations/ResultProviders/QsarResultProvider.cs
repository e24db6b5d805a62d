/*
 * Exposes a QSAR model as a result provider whose predictions are read back from the chemical list
 * rather than computed here. Its caption comes from the QSAR info passed in, and that info is
 * added to the inherited dependency list. For transport it sends a generic node that carries the
 * statistic computed over the results this provider holds in the list.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using global::Toolbox.General.Objects;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using System.Collections;
using global::Toolbox.Declarations;
using System.Linq;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders
{
    public class QsarResultProvider : ResultProvider
    {
        private readonly IQsarToolboxObjectInfo _qsarInfo;
        public QsarResultProvider(IQsarToolboxObjectInfo qsar)
            :base(null)
        {
            
            _qsarInfo = qsar;
        }

        public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, TreeNodeTransporter nodeTransporter)
        {
            return new TreeNodeUndefinedTransport(this, GetNodeStatistic(theList));
        }

        public override NodeStatistic GetNodeStatistic(AbstractListContainer forList)
        {
            return GetContainedResultsStatistic(forList, true);
        }

        public override string Caption => _qsarInfo.Caption;

        /// <summary>
        /// For each structure in the list, fetches the data-point predictions the list stores for
        /// this provider and writes them into results, replacing any existing entry for that
        /// structure; task and aggregated are not consulted.
        /// </summary>
        public override void GetResults(IDomainTask task, StructureList chemList, bool aggregated, IDictionary<IStructure, List<ToolboxResult>> results)
        {
            foreach (IStructure s in chemList)
            {
                List<ToolboxDataPointResult> prediction;
                chemList.GetResults(this, s, out prediction);
                results[s] = prediction.Cast<ToolboxResult>().ToList();
            }
            
        }


        public override bool CanWorkDirectly(IStructure structure, IDomainTask myTask)
        {
            return true;
        }

        /// <summary>
        /// Yields every dependency reported by the base class first, then the QSAR info, so
        /// whatever depends on this provider also depends on the model.
        /// </summary>
        public override IEnumerable<IToolboxObjectInfo> DependOnObjects
        {
            get
            {
                foreach (IToolboxObjectInfo obj in base.DependOnObjects)
                    yield return obj;
                yield return _qsarInfo;
            }
        }
    }
 }
