using System;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.Endpoint;
using Toolbox.General.EndpointTree.Roots;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders
{
    /// <summary>
    /// The root of the data (endpoint) nodes; its data aggregate all data of a list.
    /// </summary>
    public class DataMasterRoot : DataResultProducer, ITreeNodeDataMasterRoot
    {
        public DataMasterRoot()
            : base((ResultProvider)null)
        {
        }

        private DataMasterRoot(DataMasterRoot copyFrom)
            : base(copyFrom, null)
        {
        }

        public override string Caption => "DATA_ROOT";

        /// <summary>
        /// A new root with copies of the predefined (rigid path) nodes of this one, without data.
        /// </summary>
        public DataMasterRoot ClonePredefined()
        {
            return new DataMasterRoot(this);
        }

        public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, TreeNodeTransporter nodeTransporter)
        {
            throw new InvalidOperationException("MasterRoot " + Caption + " cannot be transported!");
        }
    }
}
