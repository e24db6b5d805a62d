/*
 * Host-facing wrapper over a plug-in profiler factory that passes through its type, hash, category
 * set and per-category literature lookup, and builds wrapped profilers from host work tasks.
 */
using RENDALOR.UoM.Interfaces;
using Toolbox.AddIn.SharedObjects.Monitoring;
using Toolbox.Docking.Api.Objects.Profiler;

namespace Toolbox.AddIn.ScharedObjects.Profiler
{
    public class MarshaledProfilerFactory : MarshaledObjectFactory<ITbProfilerFactory>
    {
        public MarshaledProfilerFactory(ITbProfilerFactory factory, IFamilyGroup group)
            : base(factory, group)
        {
        }

        public TbCategoryType ProfilerType => Factory.ProfilerType;

        public int? Hash => Factory.Hash;

        public TbProfilingCategories AllCategories => Factory.AllCategories;

        public string GetLiteratureForCategory(string category)
        {
            return Factory.GetLiteratureForCategory(category);
        }

        public MarshaledProfiler GetProfiler(ExTbWorkTask task)
        {
            PluginTbWorkTask workTask = PluginWorkTask(task);
            ITbProfiler profiler = Factory.GetProfiler(workTask);
            // Each call converts the host task afresh and returns a new wrapper that shares this
            // factory's family group.
            return new MarshaledProfiler(profiler, FamilyGroup);
        }
    }
}
