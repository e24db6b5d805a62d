using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Search;
using System.Windows.Media.Media3D;
using RENDALOR.MolGraph.AtomValidation;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.MolGraph.SMILES;
using RENDALOR.MolGraph.Smart.SubSearch;
using RENDALOR.MolGraph.Stereo;


namespace RENDALOR.MolGraph.Declarations
{
    /// <summary>
    ///     Node graph, that has bonds.
    /// </summary>
    public abstract class ConnectedAtom : Atom, IEditableConnectedAtom
    {
        #region [.fields.]

        private readonly List<IEditableAtomLink> _adjust = new List<IEditableAtomLink>(3);

        #endregion

        #region [.cnbtors.]

        /// <summary>
        ///     Create empty object.
        /// </summary>
        protected ConnectedAtom()
        {
        }

        /// <summary>
        ///      Copy construction.
        /// </summary>
        /// <param name="atom">atom object.</param>
        protected ConnectedAtom(IAtom atom) : base(atom)
        {
        }

        /// <summary>
        ///     Copy construction.
        /// </summary>
        /// <param name="atom">connected atom object.</param>
        protected ConnectedAtom(IEditableConnectedAtom atom) : base(atom)
        {
            // Links are not copied here; DeepClone or AddLink supplies them. RingInfo is cloned so
            // the copy never shares it with the source.
            BiConnectedComponent = atom.BiConnectedComponent;
            if (atom.RingInfo != null) RingInfo = (IRingInfo)atom.RingInfo.Clone();
            Parity = atom.Parity;
        }

        #endregion

        #region .AE.

        public abstract IEditableConnectedAtom CloneAtom();

        /// <summary>
        /// Counts links to neighbors in this atom's bi-connected component. A neighbor in a
        /// different component whose component is 0 means components were never computed, and that
        /// throws.
        /// </summary>
        public override int CountCyclicBonds()
        {
            var res = 0;
            foreach (var link in Links)
                if (link.ToAtom.BiConnectedComponent == BiConnectedComponent)
                    res++;
                else if (link.ToAtom.BiConnectedComponent == 0) throw new ArgumentException("Undefined bi-connected component for atom");
            return res;
        }

        protected abstract IEditableAtomLink CreateBond(IEditableConnectedAtom connectTo, BondType bond);

        /// <summary>
        /// Any neighbor sharing this atom's bi-connected component makes the atom cyclic.
        /// </summary>
        public override bool IsCyclic()
        {
            foreach (var l in _adjust)
                if (l.ToAtom.BiConnectedComponent == BiConnectedComponent)
                    return true;

            return false;
        }

        public override int CountCoordinationCovalence()
        {
            var res = 0;
            foreach (var edge in _adjust)
                if (edge.Bond.IsCovalent())
                    res++;
            return res;
        }

        public override bool ParticipateInRings(int rCount)
        {
            return RingInfo.ParticipateInRings(rCount);
        }

        public override bool HasNMemberRing(int rMember)
        {
            return RingInfo.HasNMemberRing(rMember);
        }


        /// <summary>
        /// The bond code is in doubled units, so halving gives the bond count. A code of 6 gives 3.
        /// </summary>
        public int UsedCovalentBonds()
        {
            return UsedCovalentBondsCode() / 2;
        }

        public int FreeCovalentValence()
        {
            return FactoryAtomConfig.GetAtomFreeValenceDef().GetFreeValence(this, UsedCovalentBondsCode(), HydrogensExplicit);
        }

        /// <summary>
        /// Each implicit hydrogen adds 2 in code units. A code of 6 plus one implicit H gives (6 +
        /// 2) / 2 = 4.
        /// </summary>
        public int ValenceCalculated()
        {
            return (UsedCovalentBondsCode() + HydrogensImplicit * 2) / 2;
        }

        /// <summary>
        /// Redirects each link to the mapped atom. Every neighbor must be in the map. Links before
        /// a missing neighbor are already redirected when the exception is thrown.
        /// </summary>
        public void MapNeighbors(Dictionary<IConnectedAtom, IEditableConnectedAtom> oldToNewNodes)
        {
            foreach (var l in _adjust)
            {
                var neighbor = l.ToAtom;
                if (!oldToNewNodes.TryGetValue(neighbor, out var newNeighbor)) throw new ArgumentException("Incorrect atoms mapping!");

                l.SetAtom(newNeighbor);
            }
        }

        /// <summary>
        /// With cloneNeighbors false, the clone links to the original neighbors, whose own links
        /// still point at this atom, not at the clone. MapNeighbors can redirect the clone's links
        /// afterwards.
        /// </summary>
        public virtual IEditableConnectedAtom DeepClone(bool cloneNeighbors = false)
        {
            var clone = CloneAtom();

            foreach (var link in Links)
            {
                var linkedNode = cloneNeighbors ? link.ToAtom.CloneAtom() : link.ToAtom;

                clone.AddLink(link.CloneToAtom(linkedNode));
            }

            return clone;
        }

        #endregion


        public Vector3D Position { get; set; }

        public int Number { get; set; }

        public IRingInfo RingInfo { get; set; }

        /// <summary>
        ///     Calculates sum of bonds on atom.
        /// </summary>
        /// <returns>sum</returns>
        public int UsedCovalentBondsCode()
        {
            // A neutral aromatic O, or a neutral aromatic N with one explicit H, is fixed at 4,
            // i.e. two bonds, whatever codes its aromatic links carry.
            if (Aromatic)
                switch (Element)
                {
                    case ChemicalElement.O:
                        if (Charge.Neutral()) return 4;
                        break;
                    case ChemicalElement.N:
                        if (Charge.Neutral())
                            if (HydrogensExplicit == 1)
                                return 4;
                        break;
                }

            var res = 0;
            foreach (var l in Links)
                if (l.Bond.IsCovalent())
                    res += l.Bond.BondCode();

            return res;
        }

        public int BiConnectedComponent { get; set; }

        public int ConnectedComponent { get; set; }

        IReadOnlyList<IAtomLink> IConnectedAtom.Links => _adjust;

        public IReadOnlyList<IEditableAtomLink> Links => _adjust;

        public virtual int IntParity()
        {
            return (int) Parity;
        }

        #region .Sorting.

        /// <summary>
        /// Disconnects atoms: removes link on given node.
        /// </summary>
        /// <param name="node">Node to disconnect.</param>
        public void Disconnect(IEditableConnectedAtom node)
        {
            // Removes every link to node on this side only; node keeps its links back here.
            _adjust.RemoveAll(x => x.ToAtom == node);
        }

        /// <summary>
        /// Disconnects atoms: removes link on given node and removed link on current node from given atom.
        /// </summary>
        /// <param name="node">Node to disconnect.</param>
        public void DisconnectBoth(IEditableConnectedAtom node)
        {
            // Both sides drop the link, so neither atom keeps a one-sided reference.
            node.Disconnect(this);
            _adjust.RemoveAll(x => x.ToAtom == node);
        }

        /// <summary>
        ///     Sorts atom bonds by comparer function.
        /// </summary>
        /// <param name="compare">comparison function.</param>
        public void SortBondsBy(Comparison<IAtomLink> compare)
        {
            // Unlike SortLinks, this does not go through StereoHelper, so Parity is left as it was
            // even if link order changes.
            _adjust.Sort(compare);
        }

        /// <summary>
        ///     Sorts atom bonds by their atoms comparer function.
        /// </summary>
        /// <param name="compare">comparison function.</param>
        public void SortBondsBy(Comparison<IConnectedAtom> compare)
        {
            _adjust.Sort((a, b) => compare(a.ToAtom, b.ToAtom));
        }

        /// <summary>
        ///     Sorting bonds with parity saving.
        /// </summary>
        /// <param name="comparer">comparison function.</param>
        /// <param name="indexes">current mapped atom indexes with stereo.</param>
        public void SortLinks(Comparison<IAtomLink> comparer, IDictionary<int, int> indexes)
        {
            StereoHelper.StereoSort(this, comparer, indexes);
        }

        /// <summary>
        ///     Sorting bonds with parity saving.
        /// </summary>
        /// <param name="comparer">comparison function.</param>
        /// <param name="indexes">current mapped atom indexes with stereo.</param>
        public void SortAdjacent(Comparison<IConnectedAtom> comparer, IDictionary<int, int> indexes)
        {
            SortLinks((x, y) => comparer(x.ToAtom, y.ToAtom), indexes);
        }

        #endregion


        /// <summary>
        ///     Gets count of neighbor hydrogen atoms.
        /// </summary>
        public override int HeavyHNeighbors => Links.Count(link => link.ToAtom.Element == ChemicalElement.H);

        /// <summary>
        /// Add link to given atom.
        /// </summary>
        /// <param name="connectTo">Connect to.</param>
        /// <param name="bond">Bond type.</param>
        public void AddLink(IEditableConnectedAtom connectTo, BondType bond)
        {
            // CreateBond belongs to the subclass, so the link type matches the atom type. The
            // neighbor gets no link back.
            var link = CreateBond(connectTo, bond);
            _adjust.Add(link);
        }

        public void AddLink(IEditableAtomLink atomLink)
        {
            _adjust.Add(atomLink);
        }

        /// <summary>
        ///     Remove link to the given node.
        /// </summary>
        /// <param name="aLink">Atom link.</param>
        /// <returns>True if success.</returns>
        public bool RemoveLink(IEditableAtomLink aLink)
        {
            return _adjust.Remove(aLink);
        }

        /// <summary>
        /// Insert bond at given index and link to given atom.
        /// </summary>
        /// <param name="index">Index to insert.</param>
        /// <param name="connectTo">Connect to.</param>
        /// <param name="bond">Bond type.</param>
        public bool InsertBond(int index, IEditableConnectedAtom connectTo, BondType bond)
        {
            // Index == Count appends. A larger index returns false instead of throwing.
            if (_adjust.Count < index) return false;

            var link = CreateBond(connectTo, bond);
            _adjust.Insert(index, link);
            return true;
        }

        /// <summary>
        /// Insert bond at given index and link to given atom.
        /// </summary>
        /// <param name="index">Index to insert.</param>
        /// <param name="aLink">Atom link.</param>
        public bool InsertBond(int index, IEditableAtomLink aLink)
        {
            if (_adjust.Count < index) return false;

            _adjust.Insert(index, aLink);
            return true;
        }


        /// <summary>
        /// Change atom bond type between two atoms, including its opposite bond term.
        /// </summary>
        /// <param name="connectTo">Neigbor to which aplly to change bond.</param>
        /// <param name="bond">New bond.</param>
        public bool SetBond(IEditableConnectedAtom connectTo, BondType bond)
        {
            // Expects connectTo to have a link back to this atom. That reverse link gets
            // bond.Reverse(), so direction-dependent bond types read the same from both ends.
            var link = Links.FirstOrDefault(b => b.ToAtom == connectTo);
            if (link == null) return false;

            link.SetBond(bond);

            var opposite = link.ToAtom.Links.FirstOrDefault(x => x.ToAtom == this);
            opposite.SetBond(bond.Reverse());

            return true;
        }


        /// <summary>
        ///     Disconnect all links.
        /// </summary>
        public void DisconnectAll()
        {
            // Each neighbor drops its link here first; then this atom's list is cleared.
            for (var i = _adjust.Count - 1; i >= 0; i--) _adjust[i].ToAtom.Disconnect(this);

            _adjust.Clear();
        }

        #region [.SimilarMapping & Search.]

        /// <summary>
        /// Enumerate all combinations of next match state based on current
        ///     bonds atoms on target atom.
        /// </summary>
        /// <param name="match">Match state.</param>
        /// <returns>Search State Enumerable</returns>
        public virtual IEnumerable<MatchState> SatisfiedMapping(MatchState match)
        {
            // Default: a plain atom adds no further mapping states; query subclasses override
            // this.
            yield break;
        }

        /// <summary>
        /// Checks final mapping for SMARTS bond satisfaction.
        /// </summary>
        /// <param name="match">Current search state.</param>
        public virtual bool FinalSatisfiedMapping(MatchState match)
        {
            return true;
        }

        public virtual bool CanMatchSpecificAtom(MatchState matchState)
        {
            return true;
        }

        /// <summary>
        /// By default only a hydrogen may match a nonspecific target atom.
        /// </summary>
        public virtual bool CanMatchNonspecificAtom(MatchState matchState)
        {
            return Element == ChemicalElement.H;
        }

        /// <summary>
        /// A query hydrogen matched against a non-hydrogen target, or no target, is matched as one
        /// of a target atom's free hydrogens instead of as an atom.
        /// </summary>
        public virtual IEnumerable<MatchState> GetMatchStates(IConnectedAtom targetAtom, MatchState matchState)
        {
            if (Element == ChemicalElement.H && targetAtom?.IsHydrogenAtom != true)
            {
                var hqueryLinks = matchState.GetQueryAtomLinks(this).ToArray();
                var hquery = hqueryLinks.Length > 0;

                if (hquery)
                {
                    // Only the query hydrogen's first link is used to find its heavy neighbor.
                    var qAtomLink = hqueryLinks.First();
                    var mapped = matchState.GetMappedTargetAtoms(qAtomLink.ToAtom);

                    // When that neighbor is already mapped, the hydrogen may only sit on one of
                    // its mapped target atoms. No other candidate is tried.
                    if (mapped != null)
                    {
                        foreach (var mapAtom in mapped)
                        {
                            if (matchState.GetFreeH(mapAtom) <= 0) continue;

                            var newState = new EditMatchState("AtomAdj.Match_H_on_mapped_neighbor", matchState);
                            newState.UseHAtom(mapAtom, this);
                            yield return newState;
                        }

                        yield break;
                    }
                }

                if (targetAtom != null)
                {
                    if (matchState.GetFreeH(targetAtom) > 0)
                    {
                        var newState = new EditMatchState("AtomAdj.Match_H_on_specific_atom", matchState);
                        newState.UseHAtom(targetAtom, this);
                        // A hydrogen tied to a query neighbor forces its host target atom to be
                        // matched later, unless it is already mapped.
                        if (hquery && !newState.AtomIsMapped(targetAtom))
                            newState.SetMandatoryMatchAtom(targetAtom);
                        yield return newState;
                    }
                }
                else
                {
                    // With no target given, every target atom with a free hydrogen is a candidate,
                    // one state each.
                    foreach (var atom in matchState.Target)
                    {
                        if (matchState.GetFreeH(atom) <= 0) continue;

                        var newState = new EditMatchState("AtomAdj.Match_H_on_NOT_mapped_neighbor", matchState);
                        newState.UseHAtom(atom, this);
                        if (hquery) newState.SetMandatoryMatchAtom(atom);

                        yield return newState;
                    }
                }
            }
            else
            {
                // A heavy query atom needs a concrete target, plus adjacency, element and
                // permission checks, before one new state is yielded.
                if (targetAtom == null) yield break;

                var matched = matchState.AdjacentMatch(this, targetAtom);
                if (!matched) yield break;

                if (!CanMatch(targetAtom) || !matchState.AllowMatch(targetAtom, this)) yield break;

                var state = new EditMatchState("AtomAdj.GetMatchStates", matchState);
                state.AddMatch(targetAtom, this);
                yield return state;
            }
        }

        #endregion
    }
}
