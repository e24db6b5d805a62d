/*
 * Declares data contracts built on IScalarData, which holds a unit, a nullable value and a
 * qualifier. IData adds minimum and maximum bounds, each with its own qualifier. Derived
 * interfaces add an id, a private-data flag or a molecular weight, or describe an incomplete
 * calculation that keeps its origin, together with an error type or a millisecond count.
 */
using RENDALOR.UoM.Interfaces;

namespace Toolbox.General.Data
{
    public interface IDefinedDataType
    {
        DataType DataType { get; }
    }

    public interface IScalarData
    {
        /// <summary>
        /// Returns the Unit associated with <see cref="Value"/>.
        /// </summary>
        IUnitInfo Unit { get; }

        /// <summary>
        /// Returns the value (e.g. 4.584)
        /// </summary>
        double? Value { get; }

        /// <summary>
        /// <see cref="DataQualifier"/> the value can have (e.g. is greater than - >)
        /// </summary>
        DataQualifier Qualifier { get; }
    }

    public interface IData : IScalarData
    {
        double? OwnValue { get; }
        double? MinValue { get; }

        DataQualifier MinQualifier { get; }
        double? MaxValue { get; }

        DataQualifier MaxQualifier { get; }
    }

    /// <summary>
    /// IScalarData is listed again besides arriving through IIncompleteCalculation; C# merges the
    /// two, so its members exist once.
    /// </summary>
    public interface IErrorCalculation : IIncompleteCalculation, IScalarData
    {
        string ErrorType { get; }
    }

    public interface IIncompleteCalculation : IScalarData
    {
        IScalarData Origin { get; }
    }

    public interface IDataWithId : IData
    {
        int Id { get; }
    }

    public interface IToolboxPredictionData : IDataWithId
    {
        bool ContainsPrivateData { get; }
    }

    public interface ITimeOutCalculation : IIncompleteCalculation
    {
        int Milliseconds { get; }
    }

    public interface IDataWithMolWeight : IData
    {
        double? MolWeight { get; }
    }
}
