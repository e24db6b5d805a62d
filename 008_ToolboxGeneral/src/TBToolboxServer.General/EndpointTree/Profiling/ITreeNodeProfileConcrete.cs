using Toolbox.General.Objects;
using Toolbox.General.Objects.Profiling;

namespace Toolbox.General.EndpointTree.Profiling
{
    /// <summary>
    /// Concrete implementation of <see cref="ITreeNodeProfile"/>, which can be participate in <see cref="EndpointTreeNodeDirectory"/>
    /// </summary>
    public interface ITreeNodeProfileConcrete : ITreeNodeProfileType
    {
        /// <summary>
        /// Instance of <see cref="IProfilerToolboxObjectInfo"/> for the concrete profiler.
        /// </summary>
        IProfilerToolboxObjectInfo Profiler { get; }

        /// <summary>
        /// Each profiler registered at server can contain several languages, which can be selected by the user.
        /// This method is used to quickly obtain the localization per category.
        /// </summary>
        /// <param name="category">The category for which to get localization</param>
        /// <returns>Localized caption of category</returns>
        string GetLocalString(string category);
    }
}
