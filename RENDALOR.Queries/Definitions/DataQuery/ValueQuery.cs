namespace RENDALOR.Queries.Definitions.DataQuery
{
    /// <summary>
    /// The qualifier of a queried or found value; the later names are other names of the same values.
    /// </summary>
    public enum QualifierType
    {
        None = 0,
        Equal = 1,
        Lower = 2,
        LowerOrEqual = 3,
        Greater = 4,
        GreaterOrEqual = 5,
        NotEqual = 6,
        Circa = 7,
        /// <summary>Between the minimum and the maximum boundary.</summary>
        ClosedRange = 8,
        LowerExclRange = 9,
        HigherExclRange = 10,
        LowerEqualExclRange = 11,
        LowerEqual = LowerOrEqual,
        Higher = Greater,
        HigherEqual = GreaterOrEqual,
        Range = ClosedRange,
    }

    public static class QualifierTypeExtensions
    {
        /// <summary>
        /// Whether the qualifier bounds the value by <see cref="ValueQueryDefinition.MinBoundary"/> and
        /// <see cref="ValueQueryDefinition.MaxBoundary"/> rather than by a single value.
        /// </summary>
        public static bool IsRange(this QualifierType qualifier)
        {
            switch (qualifier)
            {
                case QualifierType.ClosedRange:
                case QualifierType.LowerExclRange:
                case QualifierType.HigherExclRange:
                case QualifierType.LowerEqualExclRange:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// A qualified value.
    /// </summary>
    public class ValueDefinition
    {
        protected ValueDefinition()
        {
        }

        public ValueDefinition(QualifierType qualifier, double? value)
        {
            Qualifier = qualifier;
            Value = value;
        }

        public QualifierType Qualifier { get; set; }

        public double? Value { get; set; }

        public virtual bool IsDefined()
        {
            return Value.HasValue;
        }
    }

    /// <summary>
    /// A queried value: a qualified value, or for range qualifiers the boundaries of the range.
    /// </summary>
    public class ValueQueryDefinition : ValueDefinition
    {
        public ValueQueryDefinition()
        {
        }

        public ValueQueryDefinition(QualifierType qualifier, double? value) : base(qualifier, value)
        {
        }

        public double? MinBoundary { get; set; }

        public double? MaxBoundary { get; set; }

        public override bool IsDefined()
        {
            return Value.HasValue || MinBoundary.HasValue || MaxBoundary.HasValue;
        }
    }

    /// <summary>
    /// A found experimental value: mean, minimum and maximum.
    /// </summary>
    public class ExperimentalValue
    {
        public ValueDefinition MeanValue { get; set; }

        public ValueDefinition MinValue { get; set; }

        public ValueDefinition MaxValue { get; set; }
    }

    /// <summary>
    /// A queried experimental value, with the unit (and unit family) its values are given in.
    /// </summary>
    public class ExperimentalValueQuery : ExperimentalValue
    {
        public string Unit { get; set; }

        public string UnitFamily { get; set; }

        public bool IsDefined()
        {
            return (MeanValue != null && MeanValue.IsDefined())
                   || (MinValue != null && MinValue.IsDefined())
                   || (MaxValue != null && MaxValue.IsDefined());
        }
    }

    /// <summary>
    /// The queried value of the data point itself.
    /// </summary>
    public class ExperimentalDataQuery : ExperimentalValueQuery
    {
        public string EvaluationMethod { get; set; }
    }

    /// <summary>
    /// A numerical metadata (descriptor) of the queried data.
    /// </summary>
    public class ParameterQuery
    {
        public ParameterQuery(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public ExperimentalValueQuery Value { get; set; }
    }

    /// <summary>
    /// A numerical metadata (descriptor) of a found data point.
    /// </summary>
    public class ParameterData
    {
        public ParameterData(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public ExperimentalValue Value { get; set; }
    }
}
