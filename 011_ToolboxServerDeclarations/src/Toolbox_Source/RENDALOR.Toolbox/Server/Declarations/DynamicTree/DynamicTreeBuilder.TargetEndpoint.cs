using RENDALOR.Toolbox.Server.Declarations.ResultProviders;

namespace RENDALOR.Toolbox.Server.Declarations.DynamicTree
{
    internal partial class DynamicTreeBuilder
    {
        /// <summary>
        /// While the tree is built (<paramref name="collect"/> true), the nodes on the path of the target endpoint cover
        /// the data whose metadata they contain, so these data are collected into the target endpoint instead of new nodes.
        /// </summary>
        private void MarcTargetEndpointToCollectData(bool collect)
        {
            // Walks up from the target endpoint and stops below the DataMasterRoot; call with
            // false afterwards to reset the same nodes. A null target marks nothing.
            for (ResultProvider node = _list.TargetEndpointNode; node != null && !(node is DataMasterRoot); node = node.Parent)
                node.CanCover = collect;
        }
    }
}
