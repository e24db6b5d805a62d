/*
 * Runs substructure matching of a query graph against a target graph as a depth-first search over
 * the query atoms. Each public entry point follows the same order: it checks the target with
 * PrepareTarget, rejects cheaply with ImpossibleToMatch, builds a root EditMatchState, and then
 * enumerates GetMatches. Each recursion level binds one query atom by index through the atom's
 * GetMatchStates, and each returned state is passed one level deeper. When every query atom is
 * bound, CorrectMatch filters the result on stereo and exact-match rules before
 * FinalDecisionMatches yields it. Results are produced lazily, so callers that stop enumerating
 * early also stop the search.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Collections;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.Threading.Control;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace RENDALOR.MolGraph.Smart.SubSearch
{
    public static class FragmentSearch
    {
        /// <summary>
        /// A null graph or an empty target skips every check. When the target is an
        /// AtomAdjacentContainer and the query is an RSmart, ring info on the first target atom
        /// must already be computed, or an ArgumentException is thrown.
        /// </summary>
        public static void PrepareTarget(IAtomsGraph<IConnectedAtom> query, IAtomsGraph<IConnectedAtom> target)
        {
            if (target == null || query == null || target.Count == 0)
                return;

            if (target is AtomAdjacentContainer && query is RSmart)
            {
                if (target.First().RingInfo!= null)
                    return;

                if (target.First().RingInfo == null)
                    throw new ArgumentException("Ring info not defined!");

                if (target.First().BiConnectedComponent == 0)
                    throw new ArgumentException("Bi-connected component not defined!");
            }
        }

        /// <summary>
        /// An exact match requires equal atom counts, except that RSmart queries are never rejected
        /// here. Otherwise only query atoms that are simple atoms with atomic number above 1 are
        /// counted, so query atoms at atomic number 1 or below do not need a target atom of their
        /// own.
        /// </summary>
        public static bool ImpossibleToMatch(IAtomsGraph<IConnectedAtom> query, IAtomsGraph<IConnectedAtom> target, SearchOptions options)
        {
            if (options.ExactMatch)
            {
                if (query is RSmart)
                {
                    return false;
                }
                return query.Count != target.Count;
            }
            else
            {
                // Example: a query with 5 such atoms against a 4-atom target gives 5 > 4, so the
                // search is skipped.
                int num = query.Count(x => x.IsSimpleAtom && x.AtomicNumber > 1);
                return num > target.Count;
            }
        }

        /// <summary>
        /// Answers only whether at least one match exists. Options default to a new SearchOptions.
        /// Excluded atoms become forbidden target atoms, and startingAtom, when given, is set as
        /// the mandatory atom for the first binding.
        /// </summary>
        public static bool Search(this IAtomsGraph<IConnectedAtom> query, IAtomsGraph<IConnectedAtom> target, ICancellationToken searchControl, SearchOptions searchOptions = null, IEnumerable<IConnectedAtom> excludedAtoms = null, IConnectedAtom startingAtom = null)
        {
            PrepareTarget(query, target);

            searchOptions = searchOptions ?? new SearchOptions();

            if (ImpossibleToMatch(query, target, searchOptions))
                return false;

            EditMatchState match = new EditMatchState("Search", target, query, searchControl, searchOptions );
            if( excludedAtoms != null )
            {
                foreach (var atom in excludedAtoms)
                    match.AddForbidden(atom);
            }
            match.SetMandatoryMatchAtom(startingAtom);

            // Returning inside the loop abandons the lazy enumeration, so the search ends at the
            // first match that passes CorrectMatch.
            foreach (var map in GetMatches(0, match))
            {
                Debug.WriteLine($"Mapped atom: {map.MappedAtomsCount}");
                return true;
            }

            return false;
        }


        /// <summary>
        /// Collects the mapped atoms of each match into a MappingsCollection, which is built with
        /// the UniqueMapping flag.
        /// </summary>
        public static MappingsCollection GetMaps(this IAtomsGraph<IConnectedAtom> query, IAtomsGraph<IConnectedAtom> target, ICancellationToken searchControl, MapOptions mapOptions = null, IEnumerable<IConnectedAtom> excludedAtoms = null, IConnectedAtom startingAtom = null)
        {
            mapOptions = mapOptions ?? new MapOptions();

            MappingsCollection mappingCollection = new MappingsCollection( mapOptions.UniqueMapping );
            foreach (var map in GetMatchStates(query, target, searchControl, mapOptions, excludedAtoms, startingAtom ))
            {
                mappingCollection.Add(map.MappedAtoms.ToList());
                // The count is compared for equality after each add. Collection stops only when it
                // reaches exactly MaxMaps; otherwise every match is collected.
                if (mappingCollection.Count == mapOptions.MaxMaps)
                {
                    break;
                }
            }

            return mappingCollection;
        }
        /// <summary>
        /// Lazy counterpart of GetMaps that yields the match states themselves. PrepareTarget runs
        /// only when enumeration starts, not when the method is called.
        /// </summary>
        public static IEnumerable<MatchState> GetMatchStates(this IAtomsGraph<IConnectedAtom> query, IAtomsGraph<IConnectedAtom> target, ICancellationToken searchControl, MapOptions mapOptions = null, IEnumerable<IConnectedAtom> excludedAtoms = null, IConnectedAtom startingAtom = null)
        {
            PrepareTarget(query, target);
            mapOptions = mapOptions ?? new MapOptions();

            if (ImpossibleToMatch(query, target, mapOptions))
                yield break;


            EditMatchState zeroMatch = new EditMatchState("GetMaps", target, query, searchControl, mapOptions);
            zeroMatch.SetMandatoryMatchAtom(startingAtom);

            if (excludedAtoms != null)
            {
                foreach (var atom in excludedAtoms)
                    zeroMatch.AddForbidden(atom);
            }

            foreach (var map in GetMatches(0, zeroMatch))
                yield return map;
        }

        public static int NumberofMatches(this IAtomsGraph<IConnectedAtom> query, IAtomsGraph<IConnectedAtom> molecule, ICancellationToken searchControl, MapOptions mapOptions = null)
        {
            // The default options turn off UniqueMapping, so the count is taken over a collection
            // built without that flag.
            mapOptions = mapOptions ?? new MapOptions { UniqueMapping = false};

            var mappings = GetMaps(query, molecule, searchControl, mapOptions, null, null);
            return mappings.Count;
        }

        /// <summary>
        /// Continues the search from an existing state over the given query. Exact matching is
        /// switched off for the inner search, and then switched back on for each yielded state,
        /// whose query and final decision are restored from startState.
        /// </summary>
        internal static IEnumerable<MatchState> GetMatchesFromState(IAtomsGraph<IConnectedAtom> query, MatchState startState)
        {
            EditMatchState newMatch = new EditMatchState("GetMatchesFromState", startState, query);

            if (startState.Options.ExactMatch)
            {
                // Gives the new state its own options before ExactMatch is changed, so the change
                // is made on those options.
                newMatch.SetOwnOptions();
                newMatch.Options.ExactMatch = false;
            }

            newMatch.ClearFinalDecision();
            foreach (var match in GetMatches(0, newMatch))
            {
                EditMatchState restoreQueryMatch = new EditMatchState("RestoreQuery", match);

                if (startState.Options.ExactMatch)
                {
                    restoreQueryMatch.SetOwnOptions();
                    restoreQueryMatch.Options.ExactMatch = true;
                }

                restoreQueryMatch.RestoreQuery(startState);
                restoreQueryMatch.RestoreFinalDecision(startState);
                yield return restoreQueryMatch;
            }
            yield break;
        }


        /// <summary>
        /// Recursive step. queryAtomIndex counts the query atoms already bound, and matchState
        /// carries the partial mapping. The search can be cancelled at every level through
        /// SearchControl.
        /// </summary>
        private static IEnumerable<MatchState> GetMatches(int queryAtomIndex, MatchState matchState)
        {
            matchState.SearchControl?.ThrowIfCancellationRequested();

            // All query atoms are bound. The candidate is checked once here, and
            // FinalDecisionMatches may then yield zero or more final maps from it.
            if (queryAtomIndex == matchState.Query.Count)
            {
                if (!CorrectMatch(matchState))
                    yield break;

                foreach (var finalMap in matchState.FinalDecisionMatches()) 
                    yield return finalMap;

                yield break;
            }

            IConnectedAtom queryAtom = matchState.Query[queryAtomIndex];

            // While the state holds a mandatory atom, the current query atom is offered only that
            // target atom, and no other branch is tried at this level.
            if (matchState.MandatoryMatchAtom != null)
            {
                foreach (var newMatchState in queryAtom.GetMatchStates(matchState.MandatoryMatchAtom, matchState))
                {
                    foreach (var foundMap in GetMatches(queryAtomIndex + 1, newMatchState))
                        yield return foundMap;
                }
                yield break;
            }

            bool nonSpecificDone = false;
            // Nonspecific binding passes null as the target atom. The flag is set after each
            // yield, so it is only true once a complete match has come through this branch and the
            // caller has asked for more.
            if (queryAtom.CanMatchNonspecificAtom(matchState)) // Ring, Chain
            {
                foreach (var newMatchState in queryAtom.GetMatchStates(null, matchState))
                {
                    foreach (var foundMap in GetMatches(queryAtomIndex + 1, newMatchState))
                    {
                        yield return foundMap;
                        nonSpecificDone = true;
                    }
                }
            }

            // Specific target atoms are tried only when the nonspecific branch produced nothing
            // and the query atom accepts a specific atom.
            if (nonSpecificDone || !queryAtom.CanMatchSpecificAtom(matchState))
                yield break;

            // Every unmapped target atom is a candidate, and GetMatchStates decides whether it
            // fits and in how many ways.
            foreach (var targetAtom in matchState.NotMappedAtoms)
            {
                foreach (var newMatchState in queryAtom.GetMatchStates(targetAtom, matchState))
                {
                    foreach (var foundMap in GetMatches(queryAtomIndex + 1, newMatchState))
                        yield return foundMap;
                }
            }
        }

        /// <summary>
        ///  Check if the match is not wrong  due to stereo chemistry and exact atoms.
        /// </summary>
        /// <param name="matchState"></param>
        /// <returns></returns>
        private static bool CorrectMatch(MatchState matchState)
        {
            // Without a target there is nothing to compare, so the match is accepted.
            if (matchState.Target == null)
                return true;

            // Stereo is compared over the mapped atoms and their query correspondence unless
            // IgnoreStereo is set.
            bool correct = matchState.Options.IgnoreStereo || (!matchState.Options.IgnoreStereo && Stereo.StereoHelper.Match(matchState.MappedAtoms.ToList(), matchState.Query, matchState.MappedCorrespondence));

            // Exact match additionally requires every target atom to be mapped. For example, 6
            // mapped atoms against a 7-atom target is rejected.
            bool correct1 = !matchState.Options.ExactMatch ||  matchState.MappedAtomsCount == matchState.Target.Count;

            return correct && correct1;
        }
    }
}
