/*
 * Stores a snapshot array of profile names taken at construction and returns it as Profiles.
 */
using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Profiling
{
	public class ProfilingResult : IProfilingResult
	{
		private readonly string[] _profiles;

		public ProfilingResult(IEnumerable<string> profiles)
		{
			_profiles = profiles.ToArray();
		}

		public IEnumerable<string> Profiles => _profiles;
	}
}
