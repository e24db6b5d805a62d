using System.Runtime.Serialization;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// A data point (measured or predicted value) of a chemical.
    /// </summary>
    [DataContract]
    public class ToolboxDataPointResult : ToolboxResult
    {
        public ToolboxDataPointResult(IDataWithId data, DataType dataType)
        {
            Data = data;
            DataType = dataType;
        }

        [DataMember]
        public IDataWithId Data { get; private set; }

        [DataMember]
        public DataType DataType { get; private set; }
    }

    /// <summary>
    /// A value predicted by a QSAR model.
    /// </summary>
    [DataContract]
    public class QsarDataPointResult : ToolboxDataPointResult
    {
        public QsarDataPointResult(IQsarToolboxObjectInfo qsarInfo, IDataWithId data, DataType dataType, string errorMessage)
            : base(data, dataType)
        {
            QsarInfo = qsarInfo;
            ErrorMessage = errorMessage;
        }

        [DataMember]
        public IQsarToolboxObjectInfo QsarInfo { get; private set; }

        [DataMember]
        public string ErrorMessage { get; private set; }
    }

    /// <summary>
    /// A value aggregated from several data points of one unit (see <see cref="ResultFilterType"/>).
    /// </summary>
    [DataContract]
    public class ToolboxAggregatedDatapointResult : ToolboxResult
    {
        public ToolboxAggregatedDatapointResult(double value, IUnitInfo unit, ResultFilterType filter, int count)
        {
            Value = value;
            Unit = unit;
            Filter = filter;
            Count = count;
        }

        [DataMember]
        public double Value { get; private set; }

        [DataMember]
        public IUnitInfo Unit { get; private set; }

        [DataMember]
        public ResultFilterType Filter { get; private set; }

        /// <summary>
        /// The number of data points aggregated.
        /// </summary>
        [DataMember]
        public int Count { get; private set; }
    }

    /// <summary>
    /// A value calculated by a calculator.
    /// </summary>
    [DataContract]
    public class ToolboxCalcResult : ToolboxResult
    {
        public ToolboxCalcResult(IScalarData data)
        {
            Data = data;
        }

        [DataMember]
        public IScalarData Data { get; private set; }
    }

    /// <summary>
    /// Stands in a cell where a calculator gave no value; <see cref="ResultHint"/> tells why.
    /// </summary>
    [DataContract]
    public class CalcDummyResult : ToolboxResult
    {
        public CalcDummyResult(CalculationType type)
        {
            Type = type;
        }

        [DataMember]
        public CalculationType Type { get; private set; }

        [DataMember]
        public string ResultHint { get; set; }
    }
}
