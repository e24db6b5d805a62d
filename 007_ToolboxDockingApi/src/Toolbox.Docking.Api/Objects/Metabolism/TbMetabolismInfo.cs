using System;

namespace Toolbox.Docking.Api.Objects.Metabolism
{
    /// <summary>
    /// Information for metabolism simulators.
    /// </summary>
    [Serializable]
    public sealed class TbMetabolismInfo : TbObjectInfo
    {
        /// <summary>
        /// Type of metabolism added by this simulator to the simulation (determines resulting quantities).
        /// </summary>
        public readonly MetabolismFlags MetabolismType;
        /// <summary>
        /// Maybe some product name.
        /// </summary>
        public readonly string ProductName;
        
        /// <summary>
        /// Metabolism specific constructor.
        /// </summary>
        /// <param name="objFlags">Management flags.</param>
        /// <param name="metabolismType">For specification of resulting labels</param>
        /// <param name="productName">Maybe a product name.</param>
        public TbMetabolismInfo(TbObjectInfoFlags objFlags, MetabolismFlags metabolismType, string productName)
            : base(objFlags)
        {
            // These are public readonly fields, set after the base constructor stores ObjectFlags.
            // ProductName may be null, and MetabolismType is not checked against the defined flag
            // values.
            MetabolismType = metabolismType;
            ProductName = productName;
        }
    }
}
