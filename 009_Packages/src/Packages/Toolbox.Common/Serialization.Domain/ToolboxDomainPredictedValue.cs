/*
 * Serializes a predicted value as a PredictedValue element with no XML namespace, holding a unit
 * and an optional number through the base scalar data.
 */
using System.Runtime.Serialization;
using RENDALOR.Toolbox.Qsars.Serialization.Common;
using RENDALOR.UoM.Interfaces;

namespace RENDALOR.Toolbox.Qsars.Serialization.Domain
{
	[DataContract(Name = "PredictedValue", Namespace = "")]
	public class ToolboxDomainPredictedValue : SerializableScalarData
	{
		public ToolboxDomainPredictedValue()
		{
		}

		public ToolboxDomainPredictedValue(IUnitInfo unit, double? value) 
			: base(unit, value)
		{
		}
	}
}
