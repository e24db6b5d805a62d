/*
 * Declares a rank-based metadata contract: the known ranks, each rank's named values with two
 * integer bounds, formatting of a rank with a value, and adding rank metadata to data points or
 * descriptions.
 */
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Results.Changes;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using System.Collections.Generic;
using Toolbox.General.Data;
using Toolbox.General.Metadata;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.Server.Declarations.Service
{
    public interface IBiolibraryService
    {
        IEnumerable<string> AllRanks { get; }
        IReadOnlyDictionary<string, IReadOnlyList<(string Name, int Left, int Right)>> RankValues { get; }
        string FormatedRank(string rank, string value);
        /// <summary>
        /// This overload returns an IPositionalData, while the overload below returns a bool and
        /// takes a Description to write into.
        /// </summary>
        IPositionalData AugmentMetadataForSpecies(IPositionalData dataPoint, IReadOnlyList<string> ranks = null);
        bool AugmentMetadataForSpecies(IDescription description, IReadOnlyList<string> ranks, Description newDescription);
    }
}
