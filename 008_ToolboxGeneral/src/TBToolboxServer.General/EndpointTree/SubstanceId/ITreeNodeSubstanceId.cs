namespace Toolbox.General.EndpointTree.SubstanceId
{
    /// <summary>
    /// Node of the substance identity part of <see cref="EndpointTreeNodeDirectory"/>: its root and the identity nodes below it.
    /// </summary>
    public interface ITreeNodeSubstanceId : ITreeNode
    {
    }

    public interface ITreeNodeCasNumber : ITreeNodeSubstanceId
    {
    }

    public interface ITreeNodeChemicalName : ITreeNodeSubstanceId
    {
    }

    public interface ITreeNodeCompositionInfo : ITreeNodeSubstanceId
    {
    }

    public interface ITreeNodeMolecularFormula : ITreeNodeSubstanceId
    {
    }

    public interface ITreeNodeOtherChemicalIds : ITreeNodeSubstanceId
    {
    }

    public interface ITreeNodeSmiles : ITreeNodeSubstanceId
    {
    }

    public interface ITreeNodePredefinedSubstanceType : ITreeNodeSubstanceId
    {
    }

    public interface ITreeNodeQaCasSmilesRelation : ITreeNodeSubstanceId
    {
    }
}
