namespace Toolbox.General.EndpointTree.Profiling
{
    /// <summary>
    /// Node of the profiling part of <see cref="EndpointTreeNodeDirectory"/>: the profiling root, the profiler types, profilers and metabolisms.
    /// </summary>
    public interface ITreeNodeProfile : ITreeNode
    {
    }

    /// <summary>
    /// Groups the profilers of one category type.
    /// </summary>
    public interface ITreeNodeProfileType : ITreeNodeProfile
    {
    }

    /// <summary>
    /// A profiler applied on the metabolites produced by a metabolism.
    /// </summary>
    public interface ITreeNodeProfileWithMetabolism : ITreeNodeProfile
    {
    }
}
