/*
 * Declares disposable upkeep of source statistics: reading database stats, setting statistics for
 * sources, and rebuilding or building them for database IDs. It also gives a Guid version and the
 * database name.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.Server.Declarations.Sources;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface ISourceStatsRepository : IDisposable
    {
        ICollection<DatabaseStat> GetDatabaseStats();
        void SetSourceStatistic(IEnumerable<Source> sources);
        void RebuildDatabaseStatistic(IEnumerable<int> databaseIDs);
        /// <summary>
        /// databaseIDs defaults to null here, unlike the other rebuild and build methods.
        /// </summary>
        void RebuildSubstanceStatistic(IEnumerable<int> databaseIDs = null);
        void BuildStatistics(IEnumerable<int> databaseIDs);
        Guid Version();

        string GetDatabaseName();

    }
}
