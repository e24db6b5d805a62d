using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.CS.Declarations.EndpointTree
{
    /// <summary>
    /// Statistics of a tree node shown beside its caption.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ChemicalCountStatistics))]
    [KnownType(typeof(DatabaseNodeStatistic))]
    public abstract class NodeStatistic
    {
    }

    /// <summary>
    /// The number of chemicals having a result at a node.
    /// </summary>
    [DataContract]
    public class ChemicalCountStatistics : NodeStatistic
    {
        public ChemicalCountStatistics(int chemicals)
        {
            Chemicals = chemicals;
        }

        [DataMember]
        public int Chemicals { get; private set; }
    }

    /// <summary>
    /// Data counts of an endpoint node: of its own data and of the data of the node with its child nodes.
    /// </summary>
    [DataContract]
    public class DatabaseNodeStatistic : NodeStatistic
    {
        public DatabaseNodeStatistic(int ownChemicalsWithValue, int ownChemicalsWithPrediction, int ownValuesCount, int ownPredictionsCount,
            int chemicalsWithValue, int chemicalsWithPrediction, int valuesCount, int predictionsCount)
        {
            OwnChemicalsWithValue = ownChemicalsWithValue;
            OwnChemicalsWithPrediction = ownChemicalsWithPrediction;
            OwnValuesCount = ownValuesCount;
            OwnPredictionsCount = ownPredictionsCount;
            ChemicalsWithValue = chemicalsWithValue;
            ChemicalsWithPrediction = chemicalsWithPrediction;
            ValuesCount = valuesCount;
            PredictionsCount = predictionsCount;
        }

        [DataMember]
        public int OwnChemicalsWithValue { get; private set; }

        [DataMember]
        public int OwnChemicalsWithPrediction { get; private set; }

        [DataMember]
        public int OwnValuesCount { get; private set; }

        [DataMember]
        public int OwnPredictionsCount { get; private set; }

        /// <summary>
        /// Chemicals with a value at the node or below it.
        /// </summary>
        [DataMember]
        public int ChemicalsWithValue { get; private set; }

        [DataMember]
        public int ChemicalsWithPrediction { get; private set; }

        /// <summary>
        /// Values (data points and predictions) at the node or below it.
        /// </summary>
        [DataMember]
        public int ValuesCount { get; private set; }

        [DataMember]
        public int PredictionsCount { get; private set; }
    }
}
