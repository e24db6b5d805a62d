/*
 * Holds one step of a graph match between a query graph and a target graph: which query atoms map
 * to which target atoms, which target atoms are mapped or forbidden, how many implicit hydrogens
 * each target atom still has free, and the extra query links and bond lists. The root constructor
 * builds fresh collections. The child constructor shares every collection of its parent by
 * reference, and a derived state calls the matching MakeOwn method before changing one, so the
 * parent's data stays intact for other branches. AdjacentMatch tests a candidate atom pair against
 * neighbours already mapped, and FinalDecisionMatches expands a finished state through its
 * final-decision atoms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.Threading.Control;

namespace RENDALOR.MolGraph.Declarations.Search
{
    public class MatchState
    {
        /// <summary>
        /// Shared by reference with every child state; the root constructor checks it for
        /// cancellation when it is built.
        /// </summary>
        public readonly ICancellationToken SearchControl;
        /// <summary>
        /// 1 for a root state and the parent's level plus 1 for each child, so it gives the depth
        /// of the chain of states.
        /// </summary>
        private readonly int _level;
        /// <summary>
        /// The fixed inputs of one search; children share the same instance, so Target and the
        /// original options are the same in every state of a search.
        /// </summary>
        protected class MatchDefinition
        {
            // input properties
            public IAtomsGraph<IConnectedAtom> Target;
            public IAtomsGraph<IConnectedAtom> Query;
            public SearchOptions SearchOptions { get; set; }
        }        

        // data for calculation
        protected IConnectedAtom _mandatoryMatchAtom;
        protected readonly MatchState _parentState;
        /// <summary>
        /// Target atoms already used by the mapping; Visited and IsMatchPermutation read it.
        /// </summary>
        protected HashSet<IConnectedAtom> _mappedAtoms;
        /// <summary>
        /// Free implicit hydrogens per target atom, seeded from HydrogensImplicit in the root
        /// constructor and read by GetFreeH.
        /// </summary>
        protected Dictionary<IConnectedAtom, int> _freeHAtoms;
        /// <summary>
        /// For each query atom, the target atoms whose hydrogens it has consumed; null until
        /// MakeOwnQueryH_eat runs somewhere in the chain.
        /// </summary>
        protected Dictionary<IConnectedAtom, HashSet<IConnectedAtom>> _queryHConsumedFromMol;
        protected Correspondence Correspondence;
        /// <summary>
        /// Null in a root state until MakeOwnForbidden runs; Visited counts these atoms as taken.
        /// </summary>
        protected HashSet<IConnectedAtom> ForbiddenAtoms;
        /// <summary>
        /// Atoms whose SatisfiedMapping is run by FinalDecisionMatches, in list order; null or
        /// empty means the state is already final.
        /// </summary>
        protected List<IConnectedAtom> FinalDecisionList;
        /// <summary>
        /// Extra links per query atom, added to the atom's own links by GetQueryAtomLinks; created
        /// and copied together with AtomToIgnoreLink.
        /// </summary>
        protected Dictionary<IConnectedAtom, List<IAtomLink>> ExtraLinks;
        /// <summary>
        /// Links whose end atom is in this set are left out by GetQueryAtomLinks.
        /// </summary>
        protected HashSet<IConnectedAtom> AtomToIgnoreLink;
        protected readonly MatchDefinition _matchDefinition;

        /// <summary>
        /// When set, replaces the definition's query for this state and the children made from it.
        /// </summary>
        protected IAtomsGraph<IConnectedAtom> OwnQuery;
        protected SearchOptions OwnOptions;

        /// <summary>
        /// Hook for derived states to refuse a target/query pair; the base class allows every pair.
        /// </summary>
        public virtual bool AllowMatch(IConnectedAtom targetAtom, IConnectedAtom queryAtom)
        {
            return true;
        }

        // constructors
        private MatchState(string caption)
        {
            _level = 1;
        }

        /// <summary>
        /// Copies references, not contents: the child reads and writes the parent's collections
        /// until it calls the matching MakeOwn method. The bond lists are inherited only when the
        /// flags ask for them; otherwise they stay null until MakeOwnLeftBonds or MakeOwnRightBonds
        /// creates empty ones.
        /// </summary>
        protected MatchState(string caption, MatchState parentState, bool useParentLeft, bool useParentRight)
            :this(caption)
        {
            SearchControl = parentState.SearchControl;
            _parentState = parentState;
            _level = _parentState.Level + 1;
            _mappedAtoms = parentState._mappedAtoms;
            Correspondence = parentState.Correspondence;
            ForbiddenAtoms = parentState.ForbiddenAtoms;
            FinalDecisionList = parentState.FinalDecisionList;
            ExtraLinks = parentState.ExtraLinks;
            AtomToIgnoreLink = parentState.AtomToIgnoreLink;
            _freeHAtoms = parentState._freeHAtoms;
            _queryHConsumedFromMol = parentState._queryHConsumedFromMol;
            if (useParentLeft)
                _bondLeft = parentState._bondLeft;
            if (useParentRight)
                _bondRight = parentState._bondRight;
            _matchDefinition = parentState._matchDefinition;
            OwnQuery = parentState.OwnQuery;
            OwnOptions = parentState.OwnOptions;
            DoNotCheckConnectivityForOneAtom = parentState.DoNotCheckConnectivityForOneAtom;
            // Goes through the setter, which accepts any value here because the field is still
            // null.
            MandatoryMatchAtom = parentState.MandatoryMatchAtom;
        }

        protected MatchState(string caption, IAtomsGraph<IConnectedAtom> target, IAtomsGraph<IConnectedAtom> query,
            ICancellationToken searchControl,
            SearchOptions searchOptions)
            :this(caption)
        {
            SearchControl = searchControl;
            SearchControl?.ThrowIfCancellationRequested();
            _mappedAtoms = new HashSet<IConnectedAtom>();
            // Must come before the loop below, since Target reads the definition.
            _matchDefinition = new MatchDefinition {Target = target, Query = query, SearchOptions = searchOptions};
            _freeHAtoms = new Dictionary<IConnectedAtom, int>();
            // Each target atom starts with all its implicit hydrogens free; a target that
            // enumerates one atom twice makes Dictionary.Add throw ArgumentException.
            foreach (var t in Target)
                _freeHAtoms.Add(t, t.HydrogensImplicit);
            // A root state leaves ForbiddenAtoms, FinalDecisionList, ExtraLinks, AtomToIgnoreLink,
            // the hydrogen-consumption map and both bond lists null.
            Correspondence = new Correspondence();
        }

        public IReadOnlyDictionary<IConnectedAtom, HashSet<IConnectedAtom>> QueryHConsumedFromMol => _queryHConsumedFromMol;

        public int Level => _level;
        public MatchState ParentState => _parentState;
        public SearchOptions SearchOptions => _matchDefinition.SearchOptions;
        public bool DoNotCheckConnectivityForOneAtom { get; protected set; }
        
        public bool AtomIsMapped(IConnectedAtom atom) { return _mappedAtoms.Contains(atom); }
        public int MappedAtomsCount => _mappedAtoms.Count;
        #region Bonds
        protected BondList _bondLeft;
        /// <summary>
        /// One BondList is exposed as two read-only views, one of RBond and one of RAtomLink, so
        /// BondList must implement both interfaces.
        /// </summary>
        public IReadOnlyList<RBond> BondLeft => _bondLeft;
        public IReadOnlyList<RAtomLink> BondLeftRA => _bondLeft;
        protected BondList _bondRight;
        public IReadOnlyList<RBond> BondRight => _bondRight;
        public IReadOnlyList<RAtomLink> BondRightRA => _bondRight;
        /// <summary>
        /// Zero when the list has not been created yet.
        /// </summary>
        public int LeftBondsCount => _bondLeft?.Count ?? 0;

        /// <summary>
        /// True when at least one given bond can pair with at least one left bond under
        /// RBond.CanMatch with cyclic false, which also needs opposite directions; a null or empty
        /// list on either side gives false.
        /// </summary>
        public bool LeftHasParty(IReadOnlyList<RBond> rBonds)
        {
            if ((_bondLeft == null) || (_bondLeft.Count == 0))
                return false;
            if((rBonds==null) || (rBonds.Count==0))
                return false;
            if (rBonds.Any(rBond => BondLeft.Any(b => b.CanMatch(rBond, false))))
                return true;
            return false;           
        }

        /// <summary>
        /// Mirror of LeftHasParty for the right bond list.
        /// </summary>
        public bool RightHasParty(IReadOnlyList<RBond> lBonds)
        {
            if ((_bondRight == null) || (_bondRight.Count == 0))
                return false;
            if((lBonds==null) || (lBonds.Count==0))
                return false;
            if (lBonds.Any(lBond => BondRight.Any(b => b.CanMatch(lBond, false))))
                return true;
            return false;              
        }

        public int RightBondsCount => _bondRight?.Count ?? 0;
        #endregion        

        /// <summary>
        /// OwnQuery, when set, takes the place of the search's query.
        /// </summary>
        public IAtomsGraph<IConnectedAtom> Query => OwnQuery ?? _matchDefinition.Query;

        public IAtomsGraph<IConnectedAtom> Target => _matchDefinition.Target;
        public Correspondence MappedCorrespondence => Correspondence;
        /// <summary>
        /// OwnOptions, when set, takes the place of the search's options; AdjacentMatch still reads
        /// ExactConnectivity from the search's own options.
        /// </summary>
        public SearchOptions Options => OwnOptions ?? _matchDefinition.SearchOptions;

        /// <summary>
        /// Replaces the effective options with a private copy, so later changes through Options do
        /// not reach the parent or the search definition. A child made afterwards shares this copy
        /// until it calls SetOwnOptions itself.
        /// </summary>
        public void SetOwnOptions()
        {
            OwnOptions = new SearchOptions(Options);
        }

        public IConnectedAtom MandatoryMatchAtom
        {
            get => _mandatoryMatchAtom;
            // Once the field is non-null, only the same atom may be assigned again; any other
            // value, null included, throws ArgumentException.
            protected set
            {
                if(_mandatoryMatchAtom != null && _mandatoryMatchAtom != value)
                    throw new ArgumentException("Mandatory atom cannot be changed");
                _mandatoryMatchAtom = value;
            }
        }
        #region Query mapping
        /// <summary>
        /// Returns null when no hydrogen-consumption map exists or the query atom has no entry in
        /// it.
        /// </summary>
        public IEnumerable<IConnectedAtom> GetTargetWithReducedH(IConnectedAtom queryAtom)
        {
            if (_queryHConsumedFromMol == null || !_queryHConsumedFromMol.TryGetValue(queryAtom, out var consumedH))
                return null;

            return consumedH;
        }

        public ICollection<IConnectedAtom> GetMappedTargetAtoms(IConnectedAtom queryAtom)
        {
            return Correspondence.GetMappedTargetAtoms(queryAtom);
        }

        public IEnumerable<IConnectedAtom> GetQueryAtomsThatMatch(IConnectedAtom targetAtom)
        {
            return Correspondence.GetQueryAtomsThatMatch(targetAtom);
        }
        #endregion

        /// <summary>
        /// Returns this same instance; no new state or level is made.
        /// </summary>
        public MatchState CreateFictive(string caption)
        {
            return this;
        }

        /// <summary>
        /// Builds a new list on each read, keeping the target atoms that are neither mapped nor
        /// forbidden.
        /// </summary>
        public IReadOnlyList<IConnectedAtom> NotMappedAtoms => Target.Where(atom => !Visited(atom)).ToList();

        public IEnumerable<IConnectedAtom> MappedAtoms => _mappedAtoms;

        /// <summary>
        /// A forbidden atom counts as visited even though it is not mapped.
        /// </summary>
        public bool Visited(IConnectedAtom targetAtom)
        {
            return _mappedAtoms.Contains(targetAtom) || ForbiddenAtoms != null && ForbiddenAtoms.Contains(targetAtom);
        }

        #region Own initialization
        /// <summary>
        /// Copy-on-write: the set is copied only while it is still the parent's instance, so a
        /// second call copies nothing and a root state keeps its own set.
        /// </summary>
        protected void MakeOwnMappedAtoms()
        {
            if (_parentState != null && _parentState._mappedAtoms == _mappedAtoms)
                _mappedAtoms = new HashSet<IConnectedAtom>(_mappedAtoms);
        }

        /// <summary>
        /// Same copy-on-write rule, using Correspondence's copy constructor.
        /// </summary>
        protected void MakeOwnCorrespondence()
        {
            if (_parentState != null && _parentState.Correspondence == Correspondence)
                Correspondence = new Correspondence(_parentState.Correspondence);
        }

        /// <summary>
        /// Creates an empty set when none exists yet; otherwise copies the parent's set if it is
        /// still shared.
        /// </summary>
        protected void MakeOwnForbidden()
        {
            if(ForbiddenAtoms == null)
                ForbiddenAtoms= new HashSet<IConnectedAtom>();
            else if (_parentState != null && _parentState.ForbiddenAtoms == ForbiddenAtoms)
                ForbiddenAtoms = new HashSet<IConnectedAtom>(_parentState.ForbiddenAtoms);
        }

        /// <summary>
        /// Same rule as MakeOwnForbidden, applied to the final-decision list.
        /// </summary>
        protected void MakeOwnFinalDecision()
        {
            if(FinalDecisionList == null)
                FinalDecisionList = new List<IConnectedAtom>();
            else if (_parentState != null && _parentState.FinalDecisionList == FinalDecisionList)
                FinalDecisionList = new List<IConnectedAtom>(_parentState.FinalDecisionList);
        }


        protected void MakeOwnLeftBonds()
        {
            if (_bondLeft == null)
                _bondLeft = new BondList();
            else if (_parentState != null && _parentState._bondLeft == _bondLeft)
                _bondLeft = new BondList(_parentState._bondLeft);
        }

        protected void MakeOwnRightBonds()
        {
            if (_bondRight == null)
                _bondRight = new BondList();
            else if (_parentState != null && _parentState._bondRight == _bondRight)
                _bondRight = new BondList(_parentState._bondRight);
        }

        /// <summary>
        /// Copies each list inside the dictionary, so adding a link to one atom's list does not
        /// change the parent's list; AtomToIgnoreLink is created or copied along with it.
        /// </summary>
        protected void MakeOwnExtraLinks()
        {
            if (ExtraLinks == null)
            {
                ExtraLinks = new Dictionary<IConnectedAtom, List<IAtomLink>>();
                AtomToIgnoreLink = new HashSet<IConnectedAtom>();
            }
            else if (_parentState != null && _parentState.ExtraLinks == ExtraLinks)
            {
                ExtraLinks = new Dictionary<IConnectedAtom, List<IAtomLink>>();
                foreach (var el in _parentState.ExtraLinks)
                      ExtraLinks.Add(el.Key, new List<IAtomLink>(el.Value));
                AtomToIgnoreLink = new HashSet<IConnectedAtom>(_parentState.AtomToIgnoreLink);
            }
        }

        /// <summary>
        /// Unlike the other MakeOwn methods it has no null case, because the root constructor
        /// always fills this dictionary.
        /// </summary>
        protected void MakeOwnFreeHAtoms()
        {
            if(_parentState!=null && _freeHAtoms == _parentState._freeHAtoms)
                _freeHAtoms = new Dictionary<IConnectedAtom, int>(_parentState._freeHAtoms);
        } 

        /// <summary>
        /// Copies each inner set as well, so the parent's sets are never changed through this
        /// state.
        /// </summary>
        protected void MakeOwnQueryH_eat()
        {
            if (_queryHConsumedFromMol == null)
                _queryHConsumedFromMol = new Dictionary<IConnectedAtom, HashSet<IConnectedAtom>>();
            else if (_parentState != null && _queryHConsumedFromMol == _parentState._queryHConsumedFromMol)
            {
                _queryHConsumedFromMol = new Dictionary<IConnectedAtom, HashSet<IConnectedAtom>>();
                foreach(var tb in _parentState._queryHConsumedFromMol)
                    _queryHConsumedFromMol.Add(tb.Key, new HashSet<IConnectedAtom>(tb.Value));
            }
        }
        #endregion
        /// <summary>
        /// Throws KeyNotFoundException for an atom that is not in the target.
        /// </summary>
        public int GetFreeH(IConnectedAtom targetAtom)
        {
            return _freeHAtoms[targetAtom];
        }

        /// <summary>
        /// Takes the other state's list by reference, not as a copy.
        /// </summary>
        protected void RestoreFinalDecision(MatchState matchState)
        {
            FinalDecisionList = matchState.FinalDecisionList;
        }

        /// <summary>
        /// Lazily yields the completed states: this state alone when there are no final-decision
        /// atoms, otherwise every state that survives all of them.
        /// </summary>
        public IEnumerable<MatchState> FinalDecisionMatches()
        {
            if (FinalDecisionList == null || FinalDecisionList.Count == 0)
            {
                yield return this;
                yield break;
            }
            foreach (var map in SatisfiedMapping(0))
                yield return map;
        }

        /// <summary>
        /// Runs the final-decision atom at the given index, then recurses with the next index on
        /// each state it produces, using that state's own list. With two atoms A and B, each state
        /// from A is passed to B, and a state from B is yielded only if FinalSatisfiedMapping holds
        /// for every atom in the list.
        /// </summary>
        private IEnumerable<MatchState> SatisfiedMapping(int finalNodeIndex)
        {
            var aNode = FinalDecisionList[finalNodeIndex];
            finalNodeIndex++;
            foreach (var map in aNode.SatisfiedMapping(this))
            {
                if (finalNodeIndex == FinalDecisionList.Count)
                {
                    if (FinalDecisionList.All(node => node.FinalSatisfiedMapping(map)))
                        yield return map;
                }
                else
                    foreach (var amap in map.SatisfiedMapping(finalNodeIndex))
                        yield return amap;
            }
        }


        /// <summary>
        /// Gives the atom's own links plus its extra links, dropping links whose end atom is in
        /// AtomToIgnoreLink. The filter is lazy, so it reads AtomToIgnoreLink when the result is
        /// enumerated.
        /// </summary>
        public IEnumerable<IAtomLink> GetQueryAtomLinks(IConnectedAtom queryAtom)
        {
            {
                IEnumerable<IAtomLink> links;                
                if(ExtraLinks!=null && ExtraLinks.TryGetValue(queryAtom, out List<IAtomLink> exLinks)){
                    links = queryAtom.Links.Concat(exLinks);
                }
                else
                {
                    links = queryAtom.Links;
                }
                if (AtomToIgnoreLink != null)
                {
                    var result = links.Where(link => !AtomToIgnoreLink.Contains(link.ToAtom));
                    return result;
                }
                else
                    return links;
            }
        }

        /// <summary>
        /// Materialised as a list, so the ignore set is read once, at call time.
        /// </summary>
        public IEnumerable<IConnectedAtom> GetQueryNeighbors(IConnectedAtom queryAtom)
        {
            var links = GetQueryAtomLinks(queryAtom);
            return links.Select(link => link.ToAtom).ToList();
        }

        /// <summary>
        /// Checks a candidate pair against neighbours already mapped, and returns true at once when
        /// DoNotCheckConnectivityForOneAtom is set.
        /// </summary>
        public bool AdjacentMatch(IConnectedAtom queryAtom, IConnectedAtom targetAtom)
        {
            if (DoNotCheckConnectivityForOneAtom)
                return true;            

            var nLinks = GetQueryAtomLinks(queryAtom).ToArray();

            // With exact connectivity the counts of mapped neighbours must agree: a target atom
            // with two mapped neighbours fails against a query atom that has one or three mapped
            // simple neighbours.
            if (_matchDefinition.SearchOptions.ExactConnectivity)
            {
                var dgc1 = targetAtom.Links.Count(x => Correspondence.ContainsTargetAtom(x.ToAtom));
                var dgc2 = nLinks.Count(x => x.ToAtom.IsSimpleAtom && Correspondence.ContainsQueryAtom(x.ToAtom));
                if (dgc2 != dgc1)
                    return false;
            }

            foreach (var bond in nLinks)
            {
                var queryNeighbor = bond.ToAtom;
                // check bonding - both connected with mapped must have a the same bond order
                if(!queryNeighbor.IsSimpleAtom)
                    continue;
                if (Correspondence.ContainsQueryAtom(queryNeighbor))
                {
                    var mappedTargetNeighboors = Correspondence.GetMappedTargetAtoms(queryNeighbor);
                    if (mappedTargetNeighboors == null)
                        continue;
                    // Every target atom the neighbour maps to must be bonded to the candidate with
                    // a bond the query link accepts; the flag passed tells whether both target
                    // atoms lie in the same biconnected component.
                    foreach (var aNeighbor in mappedTargetNeighboors)
                    {
                        BondType bondType;
                        if (!targetAtom.HasBondWith(aNeighbor, out bondType))
                            return false;
                        if (!bond.CanMatchBond(bondType, 
                            targetAtom.BiConnectedComponent == aNeighbor.BiConnectedComponent))
                            return false;
                    }
                }
                else if (bond.ToAtom == queryAtom)
                {
                    if (bond.Bond == BondType.None)
                    {
                        if (!Correspondence.Disconnected(targetAtom))
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// True when every target atom mapped here is also mapped by the other state, whatever the
        /// pairing.
        /// </summary>
        public bool IsMatchPermutation(MatchState match)
        {
            return _mappedAtoms.IsSubsetOf(match.MappedAtoms);
        }
    }
}
