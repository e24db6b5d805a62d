/*
 * Carries a metaboliser's description: the id part plus whether it gives observed metabolism and
 * its product name. It can be copied from any metaboliser info or built from separate values.
 */
using System.Runtime.Serialization;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Information about a metaboliser (simulator or observed metabolism).
    /// </summary>
    [DataContract]
    public class MetabolismToolboxObjectInfo : ToolboxObjectInfo, IMetabolismToolboxObjectInfo
    {
        /// <summary>
        /// Reads members of metabo, so metabo must not be null; both values are then fixed, since
        /// their setters are private.
        /// </summary>
        public MetabolismToolboxObjectInfo(IMetabolismToolboxObjectInfo metabo) : this(metabo, metabo.IsObserved, metabo.ProductName)
        {
        }

        public MetabolismToolboxObjectInfo(IToolboxObjectId id, bool isObserved, string productName) : base(id)
        {
            IsObserved = isObserved;
            ProductName = productName;
        }

        [DataMember]
        public bool IsObserved { get; private set; }

        [DataMember]
        public string ProductName { get; private set; }
    }
}
