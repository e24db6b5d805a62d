/*
 * Disposable lookup of taxonomy records by rank and scientific name. It also formats ranks, lists
 * all ranks, and holds a string-keyed map of (string, int, int) tuples in RankValues.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.Server.Declarations.BioLibrary;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IBiolibraryRepository : IDisposable
    {
        BioLibraryItem GetTaxonomyRecord(string rank, string scientificName);
        string RankToFormattedRank(string rank, string value);
        List<string> AllRanks { get; }
        IReadOnlyDictionary<string, IReadOnlyList<(string, int, int)>> RankValues { get; }
    }
}
