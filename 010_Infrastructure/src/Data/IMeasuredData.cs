using Toolbox.General.EndpointTree;
using Toolbox.General.Data;
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.Interfaces.Data
{
	/// <summary>
	/// Provides interface for measured data, which is specific by parameter.
	/// </summary>
	public interface IMeasuredData : IData, IScalarData
	{
		/// <summary>
		/// Returns textual specification of the parameter, of which the data is.
		/// </summary>
		string Parameter { get; }	
	}
}
