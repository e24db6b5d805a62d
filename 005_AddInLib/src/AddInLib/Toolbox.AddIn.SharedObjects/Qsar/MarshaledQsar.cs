/*
 * Host-callable QSAR wrapper in which each call turns the host basket into a plug-in basket,
 * forwards it to the wrapped QSAR and reshapes the answer into serializable types such as
 * ExplainedResult and MarshaledPrediction.
 */
using System;
using RENDALOR.UoM.Interfaces;
using Toolbox.AddIn.SharedObjects.Monitoring;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.Objects.Calculator;
using Toolbox.Docking.Api.Objects.Qsar;

namespace Toolbox.AddIn.ScharedObjects.Qsar
{
    public class MarshaledQsar : MarshaledTbObject<ITbQsar>
    {
        public MarshaledQsar(ITbQsar tbObject, IFamilyGroup familyGroup)
            : base(tbObject, familyGroup)
        {
        }

        public TbScalarData Calculate(ExTbBasket target)
        {
            ITbBasket basket = PluginBasket(target);
            // Requires the wrapped QSAR to also implement ITbCalculator; otherwise the cast throws
            // InvalidCastException.
            return ((ITbCalculator)ToolboxObject).Calculate(basket);
        }

        /// <summary>
        /// Throws InvalidCastException if the wrapped QSAR is not IDisposable.
        /// </summary>
        public void Dispose()
        {
            ((IDisposable)ToolboxObject).Dispose();
        }

        public ExplainedResult IsRelevantToChemical(ExTbBasket chemical)
        {
            ITbBasket basket = PluginBasket(chemical);
            // The out explanation travels back inside ExplainedResult.
            bool relevant = ToolboxObject.IsRelevantToChemical(basket, out string explanation);
            return new ExplainedResult(relevant, explanation);
        }

        public ITbPrediction Predict(ExTbBasket target)
        {
            ITbBasket basket = PluginBasket(target);
            ITbPrediction prediction = ToolboxObject.Predict(basket);
            return new MarshaledPrediction(prediction);
        }
    }
}
