/*
 * Combines the profiles of all aggregated results into one list, removes duplicates, and sorts it
 * with the default string comparer.
 */
using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Profiling
{
    public class AggregatedProfilingResult : AggreagatedResult<IProfilingResult>, IProfilingResult
    {
        public IEnumerable<string> Profiles
        {
            get
            {
                // The list is recomputed on each read of Profiles.
                var profiles = Values.SelectMany(r => r.Profiles).Distinct().ToList();
                profiles.Sort();
                return profiles;
            }
        }
    }
}
