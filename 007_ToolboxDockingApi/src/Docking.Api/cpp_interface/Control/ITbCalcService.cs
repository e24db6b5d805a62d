/*
 * Declares a service that runs catalogued objects, picked by TbObjectId, against chemicals. It
 * reads options, checks the applicability domain, runs extra actions, and computes calculator
 * values, profiler categories, QSAR values and metabolites. Most operations come in two overloads.
 * One takes a single ITbBasket. The other takes an ITbWorkTask with a list of Chemical targets and
 * returns a list of results. Through ITbObjectCatalog it also exposes the id lists and object info
 * from which callers pick the ids passed here.
 */
using System;
using System.Collections.Generic;
using Toolbox.Docking.Api.Chemical;
using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.ExtraActions;
using Toolbox.Docking.Api.Objects;

namespace Toolbox.Docking.Api.Control
{

    public interface ITbCalcService : ITbObjectCatalog
    {
        bool StereoMode { get; }

        string GetCurrentOptions(TbObjectId objectId, ITbWorkTask task);

        TbDomainStatus CheckDomain(TbObjectId objectId, ITbBasket target);

        IReadOnlyList<TbDomainStatus> CheckDomain(TbObjectId objectId, ITbWorkTask task, IReadOnlyList<Chemical.Chemical> targets);

        TbExtraActionResult ExecuteExtraAction(TbObjectId objectId, Guid action, int command, string payload, ITbBasket target);


        TbScalarData CalculateParameter(TbObjectId calculatorId, string options, ITbBasket target);

        IReadOnlyList<TbScalarData> CalculateParameter(TbObjectId calculatorId, string options, ITbWorkTask task,
            IReadOnlyList <Chemical.Chemical> targets);


        IReadOnlyList<string> GetCategoriesOf(TbObjectId profilerId, string options, ITbBasket target);

        /// <summary>
        /// Each element of the outer list is a list of category strings, matching what the
        /// single-basket overload returns.
        /// </summary>
        IReadOnlyList<IReadOnlyList<string>> GetCategoriesOf(TbObjectId profilerId, string options, ITbWorkTask task, IReadOnlyList <Chemical.Chemical> targets);


        TbScalarData CalculateQsar(TbObjectId qsarId, string options, ITbBasket target);

        IReadOnlyList<TbScalarData> CalculateQsar(TbObjectId qsarId, string options, ITbWorkTask task,
            IReadOnlyList<Chemical.Chemical> targets);


        IReadOnlyList<Chemical.Chemical> GetMetabolites(TbObjectId metabolizerId, string options, ITbBasket target);

        /// <summary>
        /// Each element of the outer list is a list of metabolite chemicals, matching what the
        /// single-basket overload returns.
        /// </summary>
        IReadOnlyList<IReadOnlyList<Chemical.Chemical>> GetMetabolites(TbObjectId metabolizerId, string options,
            ITbWorkTask task, IReadOnlyList<Chemical.Chemical> targets);
    }
}
