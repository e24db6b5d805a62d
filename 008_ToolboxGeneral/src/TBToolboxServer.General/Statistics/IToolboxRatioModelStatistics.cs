using Toolbox.General.Objects.Qsars;

namespace Toolbox.General.Statistics
{
    /// <summary>
    /// The interface designed to represent ration-scaled model statistics
    /// </summary>
    public interface IToolboxRatioModelStatistics : IToolboxModelStatistics
    {
        /// <summary>
        /// Coefficient of determination
        /// </summary>
        double? R2 { get; }

        /// <summary>
        /// Adjusted R2 coefficient
        /// </summary>
        /// <remarks>
        /// With a customized formula for the functional relationship the given set of points, leaving an arbitrary member of the set, and recalculating the coefficients, will generate the difference between the actual value of the remaining member and the expected value by the consequently calculated formula.
        /// </remarks>
        double? R2adj { get; }

        /// <summary>
        /// cross-validated correlation coefficient
        /// </summary>
        /// <remarks>
        /// predictivity of the model by eliminating similarl fragments between elements of the set. 
        /// </remarks>
        double? Q2 { get; }

        /// <summary>
        /// the sum of the squared differences between the actual y-coordinates of the set, and those, the equation returns with their x-values.
        /// </summary>
        /// <remarks>
        /// reflects on both, how well the equation fits the data set, and how complex (functional-oriented) are the relationships between the data points. The more complex the functional relations, the better fit the curve will be.
        /// </remarks>
        double? SSR { get; }

        /// <summary>
        /// The Standard Deviation reflects how far the set is spread compared to the average of the whole data set.
        /// </summary>
        double? Sdev { get; }

        /// <summary>
        /// the average deviation of the values from the calculated equation in the model 
        /// </summary>
        double? S { get; }

        /// <summary>
        /// The Fisher ratio between variation between samples and variation within samples. Reflects the direct power of the model equation to yield distant results for distint data samples within the set. 
        /// </summary>
        double? Fisher { get; }

        /// <summary>
        /// and should correspond to some level of significance. Higher Fisher or lower Fisher Threshold mean that the regression is significant.
        /// </summary>
        double? FisherThreshold { get; }

        /// <summary>
        /// CI, percentage term, and reflects the significance of the regression
        /// </summary>
        /// <remarks>
        /// The confidence interval estimates the probability that a values is within the confidence range given, and the rest of the values are outside of this range. This probability represents the level of significance for establish a model.
        /// </remarks>
        double? ConfLevel { get; }
    }
}
