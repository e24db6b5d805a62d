using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.Qsars.Serialization.Common
{
	/// <summary>
	/// This class purpose is to represent list of descriptor values associated with chemical
	/// </summary>
	[CollectionDataContract(Namespace = "")]
	public class QsarDescriptorListSerializable : List<QsarDescriptorSerializable>
	{
	}
}
