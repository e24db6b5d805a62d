/*
 * Fixed English captions for the aggregation types. Each property returns a constant literal with
 * no lookup by culture, so the text is the same under any UI language.
 */
namespace Toolbox.General.Data
{
    /// <summary>
    /// The English captions of <see cref="DataAggregationType"/> (in place of the ResourceDataAggregation.resx strings).
    /// </summary>
    public static class ResourceDataAggregation
    {
        /// <summary>
        /// Callers bind by property name, so a rename breaks them at compile time, while a text
        /// change only changes what users see.
        /// </summary>
        public static string AggregationTypeCaption_All => "All values";
        public static string AggregationTypeCaption_ArithmeticMean => "Arithmetic mean";
        public static string AggregationTypeCaption_Minimal => "Minimal value";
        public static string AggregationTypeCaption_Maximal => "Maximal value";
        public static string AggregationTypeCaption_GeometricMean => "Geometric mean";
        public static string AggregationTypeCaption_Median => "Median";
        public static string AggregationTypeCaption_LowerMedian => "Lower median";
        public static string AggregationTypeCaption_HigherMedian => "Higher median";
        public static string AggregationTypeCaption_Mode => "Mode";
        public static string AggregationTypeCaption_LowestMode => "Lowest mode";
        public static string AggregationTypeCaption_HighestMode => "Highest mode";
    }
}
