using System;
using Toolbox.General.EndpointTree;

namespace Toolbox.General.Data
{
    /// <summary>
    /// A stored data point together with its position (designation) in the endpoint tree.
    /// </summary>
    public interface IPositionalData : IDataWithId, IDesignation
    {
    }

    /// <summary>
    /// Positional data that do not come from the database (e.g. QSAR predictions), so cannot be loaded again by id.
    /// </summary>
    public interface INonDbPositionalData : IPositionalData
    {
    }

    /// <summary>
    /// The value, id and data type of a data point without its designation, kept with the way its substance was gathered
    /// (<see cref="Mode"/>, read back when the data are loaded again by id).
    /// </summary>
    [Serializable]
    public class SimpleDataWithId : ToolboxData, IDataWithId, IDefinedDataType
    {
        public SimpleDataWithId(IDataWithId data, SubstanceMode mode)
            : base(data)
        {
            Id = data.Id;
            Mode = mode;
            DataType = (data as IDefinedDataType)?.DataType ?? DataType.NotDefined;
        }

        public int Id { get; }

        public SubstanceMode Mode { get; }

        public DataType DataType { get; }
    }

    public static class PositionalDataExtensions
    {
        /// <summary>
        /// Strips the designation off the data, keeping value, qualifiers, unit and id.
        /// </summary>
        public static IDataWithId ToSimpleDataWithId(this IPositionalData data, SubstanceMode dataGatherMode)
        {
            return new SimpleDataWithId(data, dataGatherMode);
        }
    }
}
