/*
 * Wraps one profiling category with a warning flag. Profiles yields only the category, so the flag
 * is not visible through IProfilingResult.
 */
using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Profiling
{
	public class ProfilingCategoryResult : IProfilingResult
	{
		public readonly string CategoryResult;
		public readonly bool Warning;

		public ProfilingCategoryResult(string categoryResult, bool warning)
		{
			CategoryResult = categoryResult;
			Warning = warning;
		}

		public IEnumerable<string> Profiles
		{
			get
			{
				yield return CategoryResult;
			}
		}
	}
}
