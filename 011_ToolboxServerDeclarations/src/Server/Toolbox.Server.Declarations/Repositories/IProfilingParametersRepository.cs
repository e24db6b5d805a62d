/*
 * Declares registration of a profiler's boolean parameters as ProfileCategories, with forceUpdate
 * defaulting to false. It also maps a category node or a profiler under a ProfileMode to an int
 * bit index or ID.
 */
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Profiling;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects.ProfileCache;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using Toolbox.General.Objects.Profiling;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IProfilingParametersRepository : ITBRepositoryBase
    {
        ProfileCategories RegisterBooleanParametersForProfiler(IToolboxProfiler profiler, bool forceUpdate = false);
        int ParameterBitInd(IProfilingCategoryNode category, ProfileMode mode);
        int ProfilerID(IToolboxProfiler profiler, ProfileMode mode);
    }
}
