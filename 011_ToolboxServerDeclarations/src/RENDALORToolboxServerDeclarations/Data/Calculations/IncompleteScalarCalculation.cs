/*
 * Base for scalar results whose calculation did not complete; value, qualifier and unit are
 * forwarded from the origin data.
 */
using Toolbox.General.Data;
using RENDALOR.UoM.Interfaces;

namespace RENDALOR.Toolbox.Server.Declarations.Data.Calculations
{
    public abstract class IncompleteScalarCalculation : IIncompleteCalculation, IScalarData
    {
        static readonly IScalarData EmptyScalar = new ScalarData(null, NoUnit.UnknownDataType);

        readonly IScalarData _origin;

        protected IncompleteScalarCalculation(IScalarData data)
        {
            // A null input is replaced by one shared scalar built with null and an unknown unit,
            // so the forwarding properties need no null checks.
            _origin = data ?? EmptyScalar;
        }

        public double? Value => _origin.Value;

        public DataQualifier Qualifier => _origin.Qualifier;

        public IUnitInfo Unit => _origin.Unit;

        public IScalarData Origin => _origin;
    }
}
