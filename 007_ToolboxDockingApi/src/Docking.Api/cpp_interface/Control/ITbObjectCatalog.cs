/*
 * Lists the ids of the available calculators, metabolisms, QSARs and profilers. For a given id it
 * returns descriptive info, extra actions, the client options module name and the default options.
 * It also offers shared chemistry helpers: SMILES unification, including a Kekulé form, and
 * conversion of scalar data to another unit for a given chemical. It can also return all known
 * scales.
 */
using System.Collections.Generic;
using Toolbox.Docking.Api.Chemical;
using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.ExtraActions;
using Toolbox.Declarations;
using Toolbox.Docking.Api.Objects;
using Toolbox.Docking.Api.Objects.Calculator;
using Toolbox.Docking.Api.Objects.Metabolism;
using Toolbox.Docking.Api.Objects.Profiler;
using Toolbox.Docking.Api.Objects.Qsar;
using Toolbox.Docking.Api.Units;

namespace Toolbox.Docking.Api.Control
{

    public interface ITbObjectCatalog
    {
        IReadOnlyList<TbObjectId> Calculators { get; }

        IReadOnlyList<TbObjectId> Metabolisms { get; }

        IReadOnlyList<TbObjectId> Qsars { get; }

        IReadOnlyList<TbObjectId> Profilers { get; }


        TbObjectAbout GetAbout(TbObjectId id);

        /// <summary>
        /// Unlike the other info getters, calculator info takes an ITbInitTask, so callers must
        /// supply one.
        /// </summary>
        TbCalculatorInfo GetCalculatorInfo(TbObjectId id, ITbInitTask initTask);

        TbMetabolismInfo GetMetabolismInfo(TbObjectId id);

        TbProfilerInfo GetProfilerInfo(TbObjectId id);

        TbQsarInfo GetQsarInfo(TbObjectId id);

        TbServerMode ServerMode { get; }

        IEnumerable<TbExtraActionDefinition> GetExtraActions(TbObjectId objectId);

        string GetClientOptionsModule(TbObjectId objectId);

        string DefaultOptions(TbObjectId objectId, ITbWorkTask task);

        string UnifySmiles(string nonCanonicalSmiles);

        string UnifyToKekuleSmiles(string nonCanonicalSmiles);

        TbScalarData ConvertData(TbScalarData data, TbUnit toUnit, Chemical.Chemical chemical);

        IEnumerable<TbScale> GetAllScales();
    }
}
