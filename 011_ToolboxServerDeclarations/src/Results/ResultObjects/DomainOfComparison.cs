/*
 * Bundles a structure list, a domain task and a sort type with a result formatter obtained from
 * the task once at construction, plus a settable sort criteria and two cached comparison units.
 */
using RENDALOR.Toolbox.CS.Declarations.Declarations;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using Toolbox.General.Tools;

namespace RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects
{
    public class DomainOfComparison
    {
        public StructureList List { get; private set; }

        public readonly IResultFormatter ResultFormatter;

        public IDomainTask DomainTask { get; private set; }
        public SortType Mode { get; private set; }

        public SortCriteria SortCriteria { get; set; }

        //  this cache should be just a temp cache, dynamically recreated when changes appears to task or list.
        public UnitOfComparison LastA { get; set; }
        public UnitOfComparison LastB { get; set; }

        public DomainOfComparison(StructureList list, IDomainTask task, SortType mode)
        {
            Mode = mode;
            List = list;
            DomainTask = task;
            // DomainTask must be non-null here; the formatter stays the same for the object's
            // lifetime even if the task later changes.
            ResultFormatter = DomainTask.GetResultFormatter(null, true, int.MaxValue, true, false);
        }
    }
}
