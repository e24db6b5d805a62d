/*
 * Host-facing wrapper over a plug-in calculator factory that passes through the scale and flag
 * declarations. For each GetCalculator call it builds a plug-in work task from the host task and
 * wraps the new calculator.
 */
using RENDALOR.UoM.Interfaces;
using Toolbox.AddIn.SharedObjects.Monitoring;
using Toolbox.Docking.Api.Objects.Calculator;
using Toolbox.Docking.Api.Units;

namespace Toolbox.AddIn.ScharedObjects.Calculators
{
    public sealed class MarshaledCalculatorFactory : MarshaledObjectFactory<ITbCalculatorFactory>
    {
        public TbScale ScaleDeclaration => Factory.ScaleDeclaration;

        public CalculatorFlags CalculatorFlags => Factory.CalculatorFlags;

        public MarshaledCalculatorFactory(ITbCalculatorFactory factory, IFamilyGroup familyGroup)
            : base(factory, familyGroup)
        {
        }

        public MarshaledCalculator GetCalculator(ExTbWorkTask task)
        {
            PluginTbWorkTask workTask = PluginWorkTask(task);
            ITbCalculator calculator = Factory.GetCalculator(workTask);
            // The calculator shares this factory's family group, so its baskets resolve units
            // against the same group.
            return new MarshaledCalculator(calculator, FamilyGroup);
        }
    }
}
