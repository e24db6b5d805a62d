
namespace Toolbox.General.Data
{
    /// <summary>
    /// Utility class that allows determination of data (results) type.
    /// </summary>
    public static class DataTypeHelper
    {
        /// <summary>
        /// Find out (precisely) whether a datatype is a mixture prediction datatype, if it is then return
        /// true otherwise return false.
        /// </summary>
        public static bool IsMixturePrediction(this DataType dataType)
        {
            // Only the two mode-of-action types count as mixture predictions; both also count as
            // predictions in IsPrediction.
            return (dataType == DataType.PredictionIndependentMoa || dataType == DataType.PredictionSimilarMoa);
        }

        /// <summary>
        /// Detect whether a data type is a prediction of any type, if it is then 
        /// true is returned, if not then false is returned.
        /// </summary>
        public static bool IsPrediction(this DataType dataType)
        {
            // Every type not listed, including Measured, QsarMeasured, MeasuredBySmiles,
            // Calculated and Undefined, is not a prediction.
            switch (dataType)
            {
                case DataType.PredictionReadAcross:
                case DataType.PredictionSimpleReadAcross:
                case DataType.PredictionTrendAnalysis:
                case DataType.PredictionQsar:
                case DataType.PredictionIndependentMoa:
                case DataType.PredictionSimilarMoa:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Find out whether a datatype is Qsar, if it is then 
        /// return true, otherwise return false.
        /// </summary>
        public static bool IsQsarData(this DataType dataType)
        {
            // This is the measured QSAR training/test value, not PredictionQsar, so it is not a
            // prediction.
            return dataType == DataType.QsarMeasured;
        }

        /// <summary>
        /// Short label shown in front of a value. Both read-across variants share "R: ". Calculated
        /// and any unlisted value get an empty prefix, so the value is shown without a label.
        /// </summary>
        public static string GetDataTypePrefix(this DataType dtType)
        {
            switch (dtType)
            {
                case DataType.Measured:
                    return "M: ";

                case DataType.PredictionQsar:
                    return "Q: ";

                case DataType.PredictionReadAcross:
                case DataType.PredictionSimpleReadAcross:
                    return "R: ";

                case DataType.PredictionTrendAnalysis:
                    return "T: ";

                case DataType.PredictionIndependentMoa:
                    return "IMOA: ";

                case DataType.PredictionSimilarMoa:
                    return "SMOA: ";

                case DataType.QsarMeasured:
                    return "MQ: ";

                case DataType.Undefined:
                    return "n/a: ";

                case DataType.MeasuredBySmiles:
                    return "MS: ";

                case DataType.Calculated:
                    return "";

                default:
                    return "";
            }//switch
        }


        /// <summary>
        /// Unlisted enum values give an empty description rather than an error.
        /// </summary>
        public static string GetDataTypeDescription(this DataType dtType)
        {
            switch (dtType)
            {
                case DataType.Measured:
                    return "Measured value.";

                case DataType.PredictionQsar:
                    return "Qsar prediction.";

                case DataType.PredictionReadAcross:
                case DataType.PredictionSimpleReadAcross:
                    return "Read-across prediction.";

                case DataType.PredictionTrendAnalysis:
                    return "Trend analysis prediction.";

                case DataType.PredictionIndependentMoa:
                    return "Independent mode of action prediction.";

                case DataType.PredictionSimilarMoa:
                    return "Similar mode of action prediction.";

                case DataType.QsarMeasured:
                    return "QSAR training/test set value.";

                case DataType.Undefined:
                    return "Undefined value type!";

                case DataType.MeasuredBySmiles:
                    return "Measured value collected by SMILES";

                case DataType.Calculated:
                    return "Calculated by SMILES";

                default:
                    return "";
            }//switch
        }
    }
}
