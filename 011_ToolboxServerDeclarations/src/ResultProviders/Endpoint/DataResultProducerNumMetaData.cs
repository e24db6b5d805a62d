/*
 * Represents a numeric metadata value as an endpoint node in the data tree. The constructor stores
 * a unified metadata instance together with its caption. CoverNode accepts only nodes of this same
 * type and passes their metadata to CoverNumMetaData. CoverNumMetaData requires equal names and
 * then applies either a range containment test or plain equality, depending on CanCover.
 * ToTransportNode passes the caption and metadata to the transporter to get an id for the
 * transport node.
 */
using System;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Metadata;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.Endpoint
{
  ///<summary>
  ///<see cref="ITreeNodeNumMetadata"/> implementation as the endpoint of an data tree.
  ///</summary>
  public class DataResultProducerNumMetaData : DataResultProducerFlexPath, ITreeNodeNumMetadata
  {
    private readonly string _caption;
    public override string Caption
    {
      get { return _caption; }
    }

    public DataResultProducerNumMetaData(ResultProvider parent, string caption, IDataMetaData numMetaData)
      : base(parent)
    {
      // UnifyInstanceByCaption returns the metadata instance to keep and writes the caption into
      // _caption through the out parameter, so Caption only ever returns that stored value.
      NumMetaData = (IDataMetaData)MeasuredData.UnifyInstanceByCaption(caption, numMetaData, out _caption);
    }

    #region ITreeNodeFlexibleEndpoint Implementation
    public IDataMetaData NumMetaData { get; }

    public override bool CoverNumMetaData(IDataMetaData numMetaData)
    {
      if (numMetaData == null)
        return false;
      if (NumMetaData == null)
        return false;
      if (!string.Equals(NumMetaData.Name, numMetaData.Name, StringComparison.InvariantCultureIgnoreCase))
        return false;
      // Names are compared case-insensitively before this point. When CanCover is set, the other
      // value only has to lie within this node's range; otherwise the two must be equal.
      return CanCover ? (NumMetaData.RangeContains(numMetaData, string.Empty)) : NumMetaData.Equals(numMetaData);
    }
    #endregion

    #region ResultProvider implementation
    public override bool CoverNode(ResultProvider node)
    {
      var numNode=node as DataResultProducerNumMetaData;
      // A provider of another type, or null, yields false before any metadata is compared.
      return (numNode != null && CoverNumMetaData(numNode.NumMetaData));
    }

    public override IMetaData GetMetaData()
    {
      return NumMetaData;
    }
    public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, TreeNodeTransporter nodeTransporter)
    {
      return new EndpointTreeNodeNumMetaData(this, DataStatistic, nodeTransporter.GetNumMdId(Caption, NumMetaData));
    }
    #endregion

  }
}
