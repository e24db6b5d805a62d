using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Algorithms;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Collections;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.Threading.Control;

namespace RENDALOR.MolGraph.Smart.SubSearch {
    /// <summary>
    /// Edition match saerch state, used for maps control 
    /// </summary>
    public class EditMatchState : MatchState {
        /// <summary>
        /// Child states take this same instance from their parent, so AddMatch and Remove in any of
        /// them change the counts for the whole branch.
        /// </summary>
        private ComponentMatchAcountant _components;

        /// <summary>
        /// Gets current component counter
        /// </summary>
        public ComponentMatchAcountant Components { get => _components; }

        /// <summary>
        /// Gets or sets value to component connectivity
        /// </summary>
        public bool CheckComponentsConnectivity { get; set; }
        /// <summary>
        /// Create new mutabled match state
        /// </summary>
        /// <param name="caption">log caption of this state</param>
        /// <param name="target">target molecule graph</param>
        /// <param name="query">query molecule graph</param>
        /// <param name="searchControl">cancellation token, used for terminate search and not to hang up</param>
        /// <param name="searchOptions">search uptions</param>
        public EditMatchState(string caption, IAtomsGraph<IConnectedAtom> target, IAtomsGraph<IConnectedAtom> query, ICancellationToken searchControl, SearchOptions searchOptions) : base(caption, target, query, searchControl, searchOptions) {
            _components = new ComponentMatchAcountant();
            // Component checks run only when the query is an RSmart with a component definition;
            // otherwise AllowMatch accepts every pair.
            CheckComponentsConnectivity = (query as RSmart)?.ContainsComponentDefinition ?? false;
            if (CheckComponentsConnectivity) {
                // Prepares the target graph for component checks before any match; the child-state
                // constructors don't repeat this.
                new ConnectedComponents().Modify(target as AtomAdjacentContainer);
            }
        }

        /// <summary>
        /// Create new bismatachable match state
        /// </summary>
        /// <param name="caption">log caption of this state</param>
        /// <param name="parentState">parent match state</param>
        /// <param name="useParentLeft">need to use unmatched component side in parent state</param>
        /// <param name="useParentRight">need to use unmatched query side in parent state</param>
        public EditMatchState(string caption, MatchState parentState, bool useParentLeft, bool useParentRight)
            : base(caption, parentState, useParentLeft, useParentRight) {
            // The accountant is shared by reference, not copied. The cast requires the parent to
            // be an EditMatchState.
            _components = ((EditMatchState)parentState).Components;
            CheckComponentsConnectivity = ((EditMatchState)parentState).CheckComponentsConnectivity;
        }

        /// <summary>
        /// Create new bimatchable match state with completly mutacion
        /// only query graph copy will be mutable
        /// </summary>
        /// <param name="caption">log caption of this state</param>
        /// <param name="parentState">parent match state</param>
        public EditMatchState(string caption, MatchState parentState) : this(caption, parentState, true, true) {
            CheckComponentsConnectivity = ((EditMatchState)parentState).CheckComponentsConnectivity;
        }

        /// <summary>
        /// Create new bimatchable match state with mutacble query
        /// </summary>
        /// <param name="caption">log caption of this state</param>
        /// <param name="parentState">parent match state</param>
        /// <param name="newQuery">own mutable query graph</param>
        public EditMatchState(string caption, MatchState parentState, IAtomsGraph<IConnectedAtom> newQuery) : this(caption, parentState) {
            // Replaces the query inherited from the parent with this state's own graph.
            OwnQuery = newQuery;
            CheckComponentsConnectivity = ((EditMatchState)parentState).CheckComponentsConnectivity;
        }

        /// <summary>
        /// Add new atom match
        /// </summary>
        /// <param name="targetAtom">target atom</param>
        /// <param name="queryAtom">query atom</param>
        public void AddMatch(IConnectedAtom targetAtom, IConnectedAtom queryAtom) {
            // A null target atom records nothing: neither the component counts nor the mappings
            // change.
            if (CheckComponentsConnectivity && targetAtom != null) {
                _components.AddMatch(targetAtom.ConnectedComponent, queryAtom.ConnectedComponent);
            }
            if (targetAtom == null) return;
            // When a mandatory atom is set, the first match must use it; the constraint is then
            // cleared so later matches are free.
            if (MandatoryMatchAtom != null) {
                if (targetAtom != MandatoryMatchAtom) throw new ArgumentException("Require match on: " + MandatoryMatchAtom);
                _mandatoryMatchAtom = null;
            }
            // Any new match turns the connectivity check back on after
            // DisableCheckConnectivityForOneAtom.
            DoNotCheckConnectivityForOneAtom = false;
            MakeOwnMappedAtoms();
            _mappedAtoms.Add(targetAtom);
            MakeOwnCorrespondence();
            Correspondence.Add(targetAtom, queryAtom);
        }

        /// <summary>
        /// Verify if current match is allowed
        /// </summary>
        /// <param name="targetAtom">target atom</param>
        /// <param name="queryAtom">query atom</param>
        /// <returns>true if current match allowed</returns>
        public override bool AllowMatch(IConnectedAtom targetAtom, IConnectedAtom queryAtom) {
            // Overrides the base check completely; base.AllowMatch is never called.
            if(!CheckComponentsConnectivity)
                return true;
            return _components.AllowMatch(targetAtom.ConnectedComponent, queryAtom.ConnectedComponent);
        }

        /// <summary>
        /// Unmatch input atom
        /// </summary>
        /// <param name="unMapAtom">atom to unap</param>
        public void RemoveMappedAtom(IConnectedAtom unMapAtom) {
            if (CheckComponentsConnectivity) {
                // Component counts drop once per query atom matched to this target atom, mirroring
                // one AddMatch per pair. The correspondence entries themselves are left in place.
                var queryAtomsThatMatch = Correspondence.GetQueryAtomsThatMatch(unMapAtom);
                if (queryAtomsThatMatch != null && queryAtomsThatMatch.Any()) {
                    foreach (var queryAtom in queryAtomsThatMatch) {
                        _components.Remove(unMapAtom.ConnectedComponent, queryAtom.ConnectedComponent);
                    }
                }
            }
            MakeOwnMappedAtoms();
            _mappedAtoms.Remove(unMapAtom);
        }

        /// <summary>
        /// Use count H atoms
        /// </summary>
        /// <param name="targetAtom">target atom iwth H</param>
        /// <param name="queryAtom">query atom corresponded to H</param>
        /// <param name="countHAtoms">count H atoms to use</param>
        public void UseHAtom(IConnectedAtom targetAtom, IConnectedAtom queryAtom, int countHAtoms = 1) {
            // The count is checked before anything changes, so a failing call leaves the state as
            // it was.
            int oldCount = _freeHAtoms[targetAtom];
            if (oldCount < countHAtoms)
                throw new ArgumentException("Not enough H atoms to use");
            MakeOwnFreeHAtoms();
            // Remove then Add replaces the entry with the reduced count; e.g. 3 free H and
            // countHAtoms 2 leaves 1.
            _freeHAtoms.Remove(targetAtom);
            _freeHAtoms.Add(targetAtom, oldCount - countHAtoms);
            DoNotCheckConnectivityForOneAtom = false;
            MakeOwnQueryH_eat();
            // Records which target atoms supplied H to this query atom; a set, so repeated use of
            // one target atom is stored once.
            if (!_queryHConsumedFromMol.TryGetValue(queryAtom, out HashSet<IConnectedAtom> hSet)) {
                hSet = new HashSet<IConnectedAtom>();
                _queryHConsumedFromMol.Add(queryAtom, hSet);
            }
            hSet.Add(targetAtom);
        }

        /// <summary>
        /// Clear query final decision nodes
        /// </summary>
        public void ClearFinalDecision() {
            FinalDecisionList = null;
        }

        /// <summary>
        /// Restore final decision nodes of the input state
        /// </summary>
        /// <param name="matchState">state to get final decision</param>
        public void RestoreFinalDecision(MatchState matchState) {
            base.RestoreFinalDecision(matchState);
        }

        /// <summary>
        /// Add candidate to final dicision
        /// </summary>
        /// <param name="aNode">candidate in graph</param>
        public void AddFinalDecision(IConnectedAtom aNode) {
            MakeOwnFinalDecision();
            FinalDecisionList.Add(aNode);
        }
        /// <summary>
        /// Add match to extra links 
        /// </summary>
        /// <param name="delightedAtom">delighted atom</param>
        /// <param name="queryAtom1">demand atom in query to bond creation</param>
        /// <param name="queryAtom2">demand atom in query to bond creation</param>
        /// <param name="templateLink">bond to creation</param>
        public void AddExtraLink(IConnectedAtom delightedAtom, IConnectedAtom queryAtom1, IConnectedAtom queryAtom2, IAtomLink templateLink) {
            // Each extra link is stored on both query atoms, each copy cloned to point at the
            // other end, so a lookup from either side finds it.
            MakeOwnExtraLinks();
            // A null delightedAtom adds only the links, with no atom to ignore.
            if(delightedAtom != null)
                AtomToIgnoreLink.Add(delightedAtom);
            if (!ExtraLinks.TryGetValue(queryAtom1, out List<IAtomLink> extraAddedLinks)) {
                extraAddedLinks = new List<IAtomLink>();
                ExtraLinks.Add(queryAtom1, extraAddedLinks);
            }
            IEditableAtomLink c = templateLink.CloneToAtom(queryAtom2);
            extraAddedLinks.Add(c);

            if (!ExtraLinks.TryGetValue(queryAtom2, out extraAddedLinks)) {
                extraAddedLinks = new List<IAtomLink>();
                ExtraLinks.Add(queryAtom2, extraAddedLinks);
            }
            c = templateLink.CloneToAtom(queryAtom1);
            extraAddedLinks.Add(c);
        }

        /// <summary>
        /// add atom to forgbiden list
        /// </summary>
        /// <param name="molForbiddenAtom">atom adit to forbiden list</param>
        public void AddForbidden(IConnectedAtom molForbiddenAtom) {
            MakeOwnForbidden();
            ForbiddenAtoms.Add(molForbiddenAtom);
        }

        /// <summary>
        /// Remove atom from forbidden list
        /// </summary>
        /// <param name="targetAtom">atom to remove</param>
        /// <returns>true if successfull</returns>
        public bool RemoveForbidden(IConnectedAtom targetAtom) {
            // Returns false without calling MakeOwnForbidden when no list exists.
            if (ForbiddenAtoms == null)
                return false;
            MakeOwnForbidden();
            return ForbiddenAtoms.Remove(targetAtom);
        }

        /// <summary>
        /// Add withdrew bonds list from left query graph
        /// </summary>
        /// <param name="bondList">bond list to add</param>
        public void AddLeftBonds(IReadOnlyList<RAtomLink> bondList) {
            // Null or empty input leaves the state untouched and skips MakeOwnLeftBonds.
            if (bondList == null || bondList.Count == 0) return;
            MakeOwnLeftBonds();
            _bondLeft.AddRange(bondList);
        }

        /// <summary>
        /// Add withdrew bonds list from right query graph
        /// </summary>
        /// <param name="bondList">bond list to increase</param>
        public void AddRightBonds(IReadOnlyList<RAtomLink> bondList) {
            // Null or empty input leaves the state untouched and skips MakeOwnRightBonds.
            if (bondList == null || bondList.Count == 0) return;
            MakeOwnRightBonds();
            _bondRight.AddRange(bondList);
        }

        /// <summary>
        /// Set mandatory match atom in this state
        /// </summary>
        /// <param name="startMatchAtom">mandatory match atom</param>
        public void SetMandatoryMatchAtom(IConnectedAtom startMatchAtom) {
            MandatoryMatchAtom = startMatchAtom;
        }

        /// <summary>
        /// Increase state witn new match track
        /// </summary>
        /// <param name="toThisQueryAtom">query atom that corresponded to target atom</param>
        /// <param name="oldState">old match state to track</param>
        public void AssignNewMatches(IConnectedAtom toThisQueryAtom, MatchState oldState) {
            MakeOwnCorrespondence();
            // Only target atoms mapped since oldState are linked to toThisQueryAtom.
            foreach (var t in _mappedAtoms) {
                if (oldState.AtomIsMapped(t))
                    continue;
                Correspondence.Add(t, toThisQueryAtom);
            }
            // The same dictionary as oldState means no H use was added in this state, so there is
            // nothing to merge.
            if (oldState.QueryHConsumedFromMol == _queryHConsumedFromMol) return;
            var todo = new List<HashSet<IConnectedAtom>>();
            // Entries oldState already had are unioned with its sets; sets of query atoms new in
            // this state are collected and unioned into toThisQueryAtom's set below.
            foreach (var kvp in _queryHConsumedFromMol) {
                if (oldState.QueryHConsumedFromMol == null || !oldState.QueryHConsumedFromMol.ContainsKey(kvp.Key)) {
                    todo.Add(kvp.Value);
                    continue;
                }
                kvp.Value.UnionWith(oldState.QueryHConsumedFromMol[kvp.Key]);
            }
            if (!_queryHConsumedFromMol.TryGetValue(toThisQueryAtom, out HashSet<IConnectedAtom> hset)) {
                hset = new HashSet<IConnectedAtom>();
                _queryHConsumedFromMol.Add(toThisQueryAtom, hset);
            }
            foreach (var hAtom in todo) hset.UnionWith(hAtom);
        }

        /// <summary>
        /// Add new links for full delighed atoms 
        /// </summary>
        /// <param name="fromState">match state to get bonds</param>
        /// <param name="fromQueryAtom">query atom that bonds hold on</param>
        /// <param name="toQueryAtom">new query atom with own mutable bonds</param>
        public void AssignConnections(MatchState fromState, IConnectedAtom fromQueryAtom, IConnectedAtom toQueryAtom) {
            var bonds = fromState.GetQueryAtomLinks(fromQueryAtom);
            // Each bond of fromQueryAtom is repeated as an extra link between toQueryAtom and that
            // bond's far atom, with fromQueryAtom passed as the atom to ignore.
            foreach (var bond in bonds) 
                AddExtraLink(fromQueryAtom, toQueryAtom, bond.ToAtom, bond);
        }

        /// <summary>
        /// Assign new query graph
        /// </summary>
        /// <param name="matchState">new mutable query graph</param>
        public void RestoreQuery(MatchState matchState) {
            OwnQuery = matchState.Query;
        }

        /// <summary>
        /// Apply not connectivity graph checks
        /// </summary>
        public void DisableCheckConnectivityForOneAtom() {
            DoNotCheckConnectivityForOneAtom = true;
        }

        /// <summary>
        /// Clear mutable mapped atoms
        /// </summary>
        public void ClearMappedAtoms() {
            // Assigning a new set leaves the previously referenced set untouched.
            _mappedAtoms = new HashSet<IConnectedAtom>();
        }
    }
}
