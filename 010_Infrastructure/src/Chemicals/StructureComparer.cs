/*
 * Treats two structures as equal when their UniqueId values match, whatever their other data; two
 * nulls count as equal.
 */
using System.Collections.Generic;
using System;

namespace RENDALOR.Toolbox.Interfaces.Chemicals
{
	/// <summary>
	/// Provides standard equality comparer for IStructure.
	/// </summary>
	public class StructureComparer: IEqualityComparer<IStructure>
	{
		public bool Equals(IStructure x, IStructure y)
		{
			if (x == null && y == null)
				return true;

			if (y == null || x == null)
				return false;

			return Object.Equals(x.UniqueId, y.UniqueId);
		}

		public int GetHashCode(IStructure structure)
		{
			// GetHashCode reads UniqueId directly, so a null structure argument throws here.
			return structure.UniqueId.GetHashCode();
		}
	};
}
