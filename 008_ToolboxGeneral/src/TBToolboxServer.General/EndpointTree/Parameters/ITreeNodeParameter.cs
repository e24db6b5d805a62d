namespace Toolbox.General.EndpointTree.Parameters
{
    /// <summary>
    /// Node of the parameters part of <see cref="EndpointTreeNodeDirectory"/>: the parameters root and the calculators below it.
    /// </summary>
    public interface ITreeNodeParameter : ITreeNode
    {
    }

    /// <summary>
    /// Root of the 2D parameters.
    /// </summary>
    public interface ITreeNodeParameter2D : ITreeNodeParameter
    {
    }

    /// <summary>
    /// Root of the 3D parameters.
    /// </summary>
    public interface ITreeNodeParameter3D : ITreeNodeParameter
    {
    }

    /// <summary>
    /// A 2D calculator in the tree (its node is also an <see cref="ITreeNodeParameterConcrete"/>).
    /// </summary>
    public interface ITreeNodeParameterConcrete2D : ITreeNodeParameter
    {
    }

    /// <summary>
    /// A 3D calculator in the tree (its node is also an <see cref="ITreeNodeParameterConcrete"/>).
    /// </summary>
    public interface ITreeNodeParameterConcrete3D : ITreeNodeParameter
    {
    }
}
