/*
 * Host-facing wrapper over a plug-in metabolism factory that exposes the metabolism type and the
 * product name. For each GetMetabolism call it turns the host work task into a plug-in task and
 * wraps the resulting metabolism with the same family group.
 */
using RENDALOR.UoM.Interfaces;
using Toolbox.AddIn.SharedObjects.Monitoring;
using Toolbox.Docking.Api.Objects.Metabolism;

namespace Toolbox.AddIn.ScharedObjects.Metabolism
{
    public class MarshaledMetabolismFactory : MarshaledObjectFactory<ITbMetabolismFactory>
    {
        public MarshaledMetabolismFactory(ITbMetabolismFactory factory, IFamilyGroup group)
            : base(factory, group)
        {
        }

        public MetabolismFlags MetabolismType => Factory.MetabolismType;

        public string ProductName => Factory.ProductName;

        public MarshaledMetabolism GetMetabolism(ExTbWorkTask task)
        {
            PluginTbWorkTask workTask = PluginWorkTask(task);
            ITbMetabolism metabolism = Factory.GetMetabolism(workTask);
            return new MarshaledMetabolism(metabolism, FamilyGroup);
        }
    }
}
