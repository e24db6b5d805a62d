using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Results.Changes;
using RENDALOR.Toolbox.Server.Declarations.Results.Profiling;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using System.Collections.Generic;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.Server.Declarations.Service
{
    /// <summary>
    /// AppService for profiling,...
    /// </summary>
    public interface IListApplyActionService
    {
        /// <summary>
        /// Gets the changes.
        /// </summary>
        /// <value>
        /// The changes.
        /// </value>
        ActionChanges Changes { get; }

        /// <summary>
        /// Applies the profiling.
        /// </summary>
        /// <param name="workList">The work list.</param>
        void ApplyProfiling(
            IEnumerable<IProfilerToolboxObjectInfo> profilers,
            IEnumerable<IMetabolismToolboxObjectInfo> metabolisms,
            bool workInCategoryMode,
            StructureList workList,
            IEnumerable<IStructure> onlyThese,
            IDomainTask task,
            bool collectChanges);

        /// <summary>
        /// Applies the parameters.
        /// </summary>
        /// <param name="workList">The work list.</param>
        void ApplyParameters(
            IEnumerable<IToolboxCalculatorInfo> calculators,
            StructureList workList,
            IReadOnlyList<IStructure> onlyThese,
            IDomainTask task,
            bool collectChanges);
    }
}
