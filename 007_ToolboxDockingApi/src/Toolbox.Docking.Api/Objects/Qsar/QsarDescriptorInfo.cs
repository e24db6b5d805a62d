using System;
using Toolbox.Docking.Api.Units;

namespace Toolbox.Docking.Api.Objects.Qsar
{
    /// <summary>
    /// A model descriptor uniqely identifies the model that returns the concrete descriptor
    /// value from model (with concrete predictions). Descriptor may be the model itself.
    /// </summary>
    [Serializable]
    public sealed class QsarDescriptorInfo
    {
        /// <summary>
        /// A model descriptor uniqely identifies the model that returns the concrete descriptor
        /// value from model (with concrete predictions). Descriptor may be the model itself.
        /// </summary>
        public TbObjectId Descriptor { get; }
        /// <summary>
        /// Natural unit of this descriptor (unknown to C#PKI framework).
        /// </summary>
        public TbScale DescriptorUnit { get; }
        /// <summary>
        /// Maybe meaningful constructor of an immutable data instance.
        /// </summary>
        /// <param name="descriptor">A model or a descriptor ID.</param>
        /// <param name="descriptorUnit">Natural unit of this descriptor (unknown to C#PKI framework).</param>
        public QsarDescriptorInfo(TbObjectId descriptor, TbScale descriptorUnit)
        {
            // Both are kept by reference without null checks. DescriptorUnit is typed as TbScale,
            // so a ratio, ordinal or nominal scale is accepted; test the concrete type before
            // reading BaseUnit or Labels.
            Descriptor = descriptor;
            DescriptorUnit = descriptorUnit;
        }
    }
}
