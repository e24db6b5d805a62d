using System.Collections.Generic;

namespace RENDALOR.UoM.Interfaces
{
    /// <summary>
    /// A family of labels (ordinal or nominal scale); each label is a unit.
    /// </summary>
    public interface IQualitativeFamily : IUnitFamily
    {
        /// <summary>
        /// Units of the labels, in the order of the labels.
        /// </summary>
        IEnumerable<IUnitInfo> Units { get; }

        IList<string> Labels { get; }

        bool ContainsUnit(string unit);
    }
}
