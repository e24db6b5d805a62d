/*
 * Acts as the root node of the substance identification tree. As a NoResultProvider, it produces
 * no results of its own. Its transport node carries a statistic built by
 * GetContainedResultsStatistic for the given list, and its caption comes from ToolboxConsts.
 */
using RENDALOR.Math.Base;
using RENDALOR.MolGraph.SMILES;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using Toolbox.General;
using Toolbox.General.EndpointTree.SubstanceId;


namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.SubstanceID
{
  ///<summary>
  ///<see cref="ITreeNodeSubstanceId"/> implementation as the root of an substanceId tree.
  ///</summary>
  public class TreeNodeRootSubstanceId : NoResultProvider, ITreeNodeSubstanceId
  {
    public TreeNodeRootSubstanceId(ResultProvider parent)
      : base(parent)
    {
    }

    #region ResultProvider implementation

    public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, TreeNodeTransporter nodeTransporter)
    {
      return new TreeNodeRootSubstanceIdTransport(this, GetNodeStatistic(theList));
    }


    public override NodeStatistic GetNodeStatistic(AbstractListContainer forList)
    {
      // Unlike the name, id, formula and composition nodes, which return null here, the root asks
      // the base class for a statistic over the given list.
      return GetContainedResultsStatistic(forList, true);
    }

    public override string Caption
    {
      get { return ToolboxConsts.TreeNodeCategoryStructureInfo; }
    }

    #endregion
  }
}
