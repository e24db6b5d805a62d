/*
 * Represents a string metadata value as an endpoint node that extends a data tree. The constructor
 * stores a unified instance of the given value, and that value's text also serves as the node
 * caption. CoverNode accepts only nodes of this same type and delegates to CoverStrMetaData.
 * CoverStrMetaData uses Cover when CanCover is set and equality otherwise. ToTransportNode asks
 * the transporter for an id of the string metadata and builds the transport node from that id and
 * the data statistic.
 */
using System;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Metadata;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.Endpoint
{
  ///<summary>
  ///<see cref="ITreeNodeStringMetadata"/> implemetation to etend the metadata tree of an endpoint if the endpoint have been addecd furher metadata of type <see cref="IStringMetaData"/>
  ///</summary>
  public class DataResultProducerStringMetaData : DataResultProducerFlexPath, ITreeNodeStringMetadata
  {
    #region IReferencedEndpointStringMetaData Implementation

    public IStringMetaData StringMetaData { get; }

    public DataResultProducerStringMetaData(ResultProvider parent, IStringMetaData stingMetaData)
      : base(parent)
    {
      // The passed instance is replaced by the one MetaDText.UnifyInstance returns, and the cast
      // assumes that result is an IStringMetaData.
      StringMetaData = (IStringMetaData) MetaDText.UnifyInstance(stingMetaData);
    }

    ///<inheritdoc cref="ITreeNode.Caption"/>
    public override string Caption => StringMetaData.Value;

    ///<inheritdoc cref="ITreeNodeFlexibleEndpoint.CoverStrMetaData"/>
    public override bool CoverStrMetaData(IStringMetaData strMetaData)
    {
      return CanCover ? StringMetaData.Cover(strMetaData) : StringMetaData.Equals(strMetaData);
    }
    #endregion

    #region ResultProvider Implementation
    ///<inheritdoc cref="ResultProvider.CoverNode"/>
    public override bool CoverNode(ResultProvider node)
    {
      var strNode = node as DataResultProducerStringMetaData;
      // Any provider of another type, or null, yields false without reaching the metadata
      // comparison.
      return (strNode != null && CoverStrMetaData(strNode.StringMetaData));
    }

    public override IMetaData GetMetaData()
    {
      return StringMetaData;
    }

    ///<inheritdoc cref="ResultProvider.ToTransportNode"/>
    public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, TreeNodeTransporter nodeTransporter)
    {
      int treeNodeMdStingId = nodeTransporter.GetStrMdId(this.StringMetaData);
      return new EndpointTreeNodeStringMetaData(this, DataStatistic, treeNodeMdStingId);
    }
    #endregion
  }
}
