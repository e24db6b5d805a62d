/*
 * Conversion payload built from ConvertData or IData that adds qualifiers for the central value
 * and both bounds. CheckOrderOfValues(IUnitInfo) adjusts these qualifiers when
 * MathOperationClass.ShouldSwapMinMax says converting toward otherUnit reverses ordering.
 */
using RENDALOR.UoM.Interfaces.SmoothConvert;
using RENDALOR.UoM.Interfaces.Operations;

namespace Toolbox.General.Data
{
    public class ToolboxConverData : ConvertData
    {
        public ToolboxConverData() { }
        /// <summary>
        /// Copies only the values and unit; the three qualifiers keep their default values.
        /// </summary>
        public ToolboxConverData(ConvertData data)
        {
            MeanValue = data.MeanValue;
            MinValue = data.MinValue;
            MaxValue = data.MaxValue;
            Unit = data.Unit;
        }
        /// <summary>
        /// Takes OwnValue, the stored central value, rather than a derived Value.
        /// </summary>
        public ToolboxConverData(IData data)
        {
            MeanValue = data.OwnValue;
            MinValue = data.MinValue;
            MaxValue = data.MaxValue;
            Qualifier = data.Qualifier;
            MinQualifier = data.MinQualifier;
            MaxQualifier = data.MaxQualifier;
            Unit = data.Unit;
        }

        public DataQualifier Qualifier { get; set; }

        public DataQualifier MinQualifier { get; set; }

        public DataQualifier MaxQualifier { get; set; }

        public void CheckOrderOfValues(RENDALOR.UoM.Interfaces.IUnitInfo otherUnit)
        {
            if (Unit == null)
                return;
            if (!MathOperationClass.ShouldSwapMinMax(Unit.Operations, otherUnit.Operations))
                return;
            Qualifier = Qualifier.GetReversedDataQualifier();

            // The base check runs next, and when it returns true the bound qualifiers are left as
            // they are.
            bool result = CheckOrderOfValues();
            if (result)
                return;
            
            // Otherwise the bound qualifiers swap sides and each is reversed: MinQualifier
            // GreaterOrEqual with MaxQualifier Lower becomes MaxQualifier LessOrEqual with
            // MinQualifier Greater.
            if (MinQualifier != DataQualifier.None)
            {
                var oldMaxQualifier = MaxQualifier;
                MaxQualifier = MinQualifier.GetReversedDataQualifier();
                MinQualifier = oldMaxQualifier != DataQualifier.None ? oldMaxQualifier.GetReversedDataQualifier() : DataQualifier.None;
            }
            else if (MaxQualifier != DataQualifier.None)
            {
                // With only a maximum qualifier, it moves to the minimum side reversed (Lower
                // becomes Greater), and the maximum is cleared.
                MinQualifier = MaxQualifier.GetReversedDataQualifier();
                MaxQualifier = DataQualifier.None;
            }
        }
    }
}
