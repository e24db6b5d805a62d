/*
 * Host-side catalog contract that the plug-in catalog forwards its queries to. It covers object id
 * lists by kind, the host's server mode, per-object info and options, and SMILES unification. It
 * uses host types, ServerMode and ExTb tasks, which the plug-in side converts to and from.
 */
using System.Collections.Generic;
using Toolbox.Docking.Api.ExtraActions;
using Toolbox.Docking.Api.Objects;
using Toolbox.Docking.Api.Objects.Calculator;
using Toolbox.Docking.Api.Objects.Metabolism;
using Toolbox.Docking.Api.Objects.Profiler;
using Toolbox.Docking.Api.Objects.Qsar;
using Toolbox.General;

namespace Toolbox.AddIn.SharedObjects.Monitoring
{
    public interface IExTbObjectCatalog
    {
        IReadOnlyList<TbObjectId> Calculators { get; }

        IReadOnlyList<TbObjectId> Metabolisms { get; }

        IReadOnlyList<TbObjectId> Profilers { get; }

        IReadOnlyList<TbObjectId> Qsars { get; }

        ServerMode ServerMode { get; }

        TbObjectAbout GetAbout(TbObjectId id);

        /// <summary>
        /// Only calculator info needs an init task, while the other info lookups take just the id.
        /// </summary>
        TbCalculatorInfo GetCalculatorInfo(TbObjectId id, ExTbInitTask initTask);

        TbMetabolismInfo GetMetabolismInfo(TbObjectId id);

        TbProfilerInfo GetProfilerInfo(TbObjectId id);

        TbQsarInfo GetQsarInfo(TbObjectId id);

        IEnumerable<TbExtraActionDefinition> GetExtraActions(TbObjectId objectId);

        string GetClientOptionsModule(TbObjectId objectId);

        string DefaultOptions(TbObjectId objectId, ExTbWorkTask task);

        string UnifySmiles(string nonCanonicSmiles);

        string UnifyToKekuleSmiles(string nonCanonicSmiles);
    }
}
