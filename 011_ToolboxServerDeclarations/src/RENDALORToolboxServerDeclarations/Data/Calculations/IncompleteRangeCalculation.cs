/*
 * Base for range results whose calculation did not complete; the only information it keeps is the
 * input data in Origin.
 */
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.Server.Declarations.Data.Calculations
{
    public abstract class IncompleteRangeCalculation : IData, IIncompleteCalculation
    {
        protected IncompleteRangeCalculation(IScalarData data)
        {
            Origin = data;
        }

        /// <summary>
        /// Value, bounds and qualifiers are fixed as null or Undefined and the unit as unknown,
        /// whatever Origin holds; Origin is stored as given, even when null.
        /// </summary>
        public UoM.Interfaces.IUnitInfo Unit => UoM.Interfaces.NoUnit.UnknownDataType;

        public double? Value => null;

        public DataQualifier Qualifier => DataQualifier.Undefined;

        public double? OwnValue => null;

        public double? MinValue => null;

        public double? MaxValue => null;

        public DataQualifier MinQualifier => DataQualifier.Undefined;

        public DataQualifier MaxQualifier => DataQualifier.Undefined;

        public IScalarData Origin { get; }
    }
}
