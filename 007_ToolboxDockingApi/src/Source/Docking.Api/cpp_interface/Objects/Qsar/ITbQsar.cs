/*
 * Extends the calculator with a full prediction and a relevance check that gives its reason
 * through an out string.
 */
using System;
using Toolbox.Docking.Api.Objects.Calculator;
using Toolbox.Docking.Api.Control;

namespace Toolbox.Docking.Api.Objects.Qsar
{
    public interface ITbQsar : ITbCalculator, ITbObject, IDisposable
    {
        ITbPrediction Predict(ITbBasket target);

        bool IsRelevantToChemical(ITbBasket chemical, out string reason);
    }
}
