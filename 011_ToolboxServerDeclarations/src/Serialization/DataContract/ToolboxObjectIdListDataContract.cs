/*
 * Collection data contract for a list of ToolboxObjectId, with a fixed contract name, a fixed item
 * name and a namespace assembled from nameof segments of the metadata namespace path.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;

namespace RENDALOR.Toolbox.Server.Declarations.Serialization.DataContract
{
    [CollectionDataContract(Name = "ToolboxObjectIdListDataContract",
        ItemName = nameof(ToolboxObjectId),
        Namespace = "http://schemas.datacontract.org/2004/07/" + nameof(RENDALOR) +"." + nameof(RENDALOR.Toolbox) +
                    "." + nameof(RENDALOR.Toolbox.CS)+ "." + nameof(RENDALOR.Toolbox.CS.Declarations)+ "." +
                    nameof(RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata))]
    [SuppressMessage("ReSharper", "NotResolvedInText")]
    public class ToolboxObjectIdListDataContract : List<ToolboxObjectId>
    {
        public const string XmlNodeName = nameof(ToolboxObjectIdListDataContract);

        public ToolboxObjectIdListDataContract()
        {
        }

        public ToolboxObjectIdListDataContract(IEnumerable<ToolboxObjectId> collection) : base(collection)
        {
        }

        /// <summary>
        /// Before serialization, every element whose runtime type derives from ToolboxObjectId is
        /// replaced by a plain ToolboxObjectId built from it, so only the base type appears in the
        /// output; elements already of the base type stay the same instances.
        /// </summary>
        [OnSerializing]
        public void ReplaceDescendents(StreamingContext context)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].GetType().IsSubclassOf(typeof(ToolboxObjectId)))
                    this[i] = new ToolboxObjectId(this[i]);
            }
        }
    }
}
