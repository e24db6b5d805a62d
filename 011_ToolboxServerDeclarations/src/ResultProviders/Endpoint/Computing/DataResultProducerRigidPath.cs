using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.Endpoint;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.EndpointTree.Roots;
using Toolbox.General.Metadata;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.Endpoint
{
    /// <summary>
    /// A tree node endpoint that is hidden to the client or impersonated via a transformable
    /// </summary>
    public class DataResultProducerRigidPath : DataResultProducer, ITreeNodePredefinedEndpoint
    {
        public DataResultProducer CloneRigidPath(DataResultProducer parent)
        {
            // Cloning goes through the private copy constructor, so the clone keeps this node's
            // caption under the new parent.
            return new DataResultProducerRigidPath(this, parent);
        }

        public override string Caption { get; }
        /// <summary>
        /// Caption is get-only, so this constructor is the only place a copy can take it over. The
        /// base copy handles the remaining state.
        /// </summary>
        DataResultProducerRigidPath(DataResultProducerRigidPath copyFrom, DataResultProducer parent) : base(copyFrom,parent)
        {
            Caption = copyFrom.Caption;
        }

        /// <summary>
        /// Creates a result producer that is displayed to the client-side tree, has a fixed set of data,
        /// which cannot be invalidated.
        /// </summary>
        public DataResultProducerRigidPath(ResultProvider parent, string caption, bool hasHierarchySet) : 
            base(parent)
        {
            Caption = caption;
            DynamicTreeHierarchySet = hasHierarchySet;
        }

        /// <summary>
        /// Will not be transfered to client
        /// </summary>
        public bool DynamicTreeHierarchySet
        {
            // The setting lives in Flags rather than in its own field, so it travels with the
            // other tree node flags.
            get => Flags.HasFlag(TreeNodeFlags.DynamicHierarchy);
            set
            {
                // Clearing with the complement removes only the DynamicHierarchy bit and leaves
                // every other flag as it was.
                if (value)
                    Flags |= TreeNodeFlags.DynamicHierarchy;
                else
                    Flags &= ~TreeNodeFlags.DynamicHierarchy;
            }
        }
        public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, TreeNodeTransporter nodeTransporter)
        {
            // The transport node carries only this producer, its DataStatistic and its caption.
            return new EndpointTreeNodeRigidPath(this, DataStatistic, Caption);
        }
    }
}
