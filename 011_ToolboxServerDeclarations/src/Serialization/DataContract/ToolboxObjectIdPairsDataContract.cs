/*
 * Collection data contract for a list of ToolboxObjectId pairs, named and namespaced like the list
 * contract, with the same base-type normalization applied before serialization.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;

namespace RENDALOR.Toolbox.Server.Declarations.Serialization.DataContract
{
    [CollectionDataContract(Name = "ToolboxObjectIdPairsDataContract",
        ItemName = nameof(ToolboxObjectId),
        Namespace = "http://schemas.datacontract.org/2004/07/" + nameof(RENDALOR) +"." + nameof(RENDALOR.Toolbox) +
                    "." + nameof(RENDALOR.Toolbox.CS)+ "." + nameof(RENDALOR.Toolbox.CS.Declarations)+ "." +
                    nameof(RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata))]
    [SuppressMessage("ReSharper", "NotResolvedInText")]
    public class ToolboxObjectIdPairsDataContract : List<Tuple<ToolboxObjectId, ToolboxObjectId>>
    {
        /// <summary>
        /// ReadXml of the pair list compares the first child's local name with this constant to
        /// detect the wrapped form.
        /// </summary>
        public const string XmlNodeName = nameof(ToolboxObjectIdPairsDataContract);

        public ToolboxObjectIdPairsDataContract()
        {
        }

        public ToolboxObjectIdPairsDataContract(IEnumerable<Tuple<ToolboxObjectId, ToolboxObjectId>> collection) :
            base(collection)
        {
        }

        [OnSerializing]
        public void ReplaceDescendents(StreamingContext context)
        {
            for (int i = 0; i < Count; i++)
            {
                // If either item is a subclass, both are rebuilt as plain ToolboxObjectId in a new
                // tuple, because tuple items are read-only; a pair of two base-type ids keeps its
                // original tuple.
                if (this[i].Item1.GetType().IsSubclassOf(typeof(ToolboxObjectId)) ||
                    this[i].Item2.GetType().IsSubclassOf(typeof(ToolboxObjectId)))
                    this[i] = new Tuple<ToolboxObjectId, ToolboxObjectId>(new ToolboxObjectId(this[i].Item1),
                        new ToolboxObjectId(this[i].Item2));
            }
        }
    }
}
