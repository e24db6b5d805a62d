using Toolbox.General.Objects;

namespace Toolbox.General.EndpointTree.Profiling
{
    /// <summary>
    /// Concrete implementation of <see cref="IMetabolismToolboxObjectInfo"/>, which can be participate in <see cref="EndpointTreeNodeDirectory"/>
    /// </summary>
    public interface ITreeNodeMetabolismConcrete : ITreeNodeProfile
    {
        /// <summary>
        /// Instance of <see cref="IMetabolismToolboxObjectInfo"/> for the concrete metabolism.
        /// </summary>
        IMetabolismToolboxObjectInfo Metabolism { get; }
    }
}
