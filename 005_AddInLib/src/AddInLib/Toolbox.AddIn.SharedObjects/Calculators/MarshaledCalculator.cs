/*
 * Host-callable calculator wrapper whose Calculate turns the host basket into a plug-in basket and
 * runs the wrapped calculator on it.
 */
using RENDALOR.UoM.Interfaces;
using Toolbox.AddIn.SharedObjects.Monitoring;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.Objects.Calculator;

namespace Toolbox.AddIn.ScharedObjects.Calculators
{
    public class MarshaledCalculator : MarshaledTbObject<ITbCalculator>
    {
        public MarshaledCalculator(ITbCalculator calculator, IFamilyGroup familyGroup)
            : base(calculator, familyGroup)
        {
        }

        public TbScalarData Calculate(ExTbBasket target)
        {
            ITbBasket basket = PluginBasket(target);
            TbScalarData result = ToolboxObject.Calculate(basket);
            // A TbData result goes back unchanged, and any other TbScalarData is rebuilt as a
            // plain TbScalarData from its unit, value and qualifier.
            if (result is TbData data)
                return data;
            return new TbScalarData(result.Unit, result.Value, result.Qualifier);
        }
    }
}
