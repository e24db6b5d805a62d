using System.Collections.Generic;

namespace RENDALOR.MolGraph.Declarations.Search
{
    /// <summary>
    /// Pairs of target and query atoms mapped during a substructure search. A target atom may stand for several
    /// query atoms and a query atom for several target atoms.
    /// </summary>
    public class Correspondence
    {
        private readonly Dictionary<IConnectedAtom, List<IConnectedAtom>> _targetsOfQuery;
        private readonly Dictionary<IConnectedAtom, List<IConnectedAtom>> _queriesOfTarget;

        public Correspondence()
        {
            _targetsOfQuery = new Dictionary<IConnectedAtom, List<IConnectedAtom>>();
            _queriesOfTarget = new Dictionary<IConnectedAtom, List<IConnectedAtom>>();
        }

        /// <summary> Copy for a new search state: the copy changes apart from the original. </summary>
        public Correspondence(Correspondence other) : this()
        {
            foreach (var pair in other._targetsOfQuery)
                _targetsOfQuery.Add(pair.Key, new List<IConnectedAtom>(pair.Value));
            foreach (var pair in other._queriesOfTarget)
                _queriesOfTarget.Add(pair.Key, new List<IConnectedAtom>(pair.Value));
        }

        public void Add(IConnectedAtom target, IConnectedAtom query)
        {
            AddPair(_targetsOfQuery, query, target);
            AddPair(_queriesOfTarget, target, query);
        }

        public bool ContainsQueryAtom(IConnectedAtom query) => _targetsOfQuery.ContainsKey(query);

        public bool ContainsTargetAtom(IConnectedAtom target) => _queriesOfTarget.ContainsKey(target);

        /// <summary>
        /// Forgets the pairs of a target atom that must stay disconnected from the query.
        /// </summary>
        /// <returns>True when the target was mapped to no query atom.</returns>
        public bool Disconnected(IConnectedAtom target)
        {
            if (!_queriesOfTarget.TryGetValue(target, out var queries))
                return true;
            foreach (var query in queries)
            {
                var targets = _targetsOfQuery[query];
                targets.Remove(target);
                if (targets.Count == 0) _targetsOfQuery.Remove(query);
            }
            _queriesOfTarget.Remove(target);
            return false;
        }

        /// <summary> Target atoms mapped to a query atom, null when none. </summary>
        public ICollection<IConnectedAtom> GetMappedTargetAtoms(IConnectedAtom query)
        {
            return _targetsOfQuery.TryGetValue(query, out var targets) ? targets : null;
        }

        /// <summary> Query atoms a target atom is mapped to, null when none. </summary>
        public IEnumerable<IConnectedAtom> GetQueryAtomsThatMatch(IConnectedAtom target)
        {
            return _queriesOfTarget.TryGetValue(target, out var queries) ? queries : null;
        }

        private static void AddPair(Dictionary<IConnectedAtom, List<IConnectedAtom>> map, IConnectedAtom key, IConnectedAtom value)
        {
            if (!map.TryGetValue(key, out var list))
                map.Add(key, list = new List<IConnectedAtom>());
            if (!list.Contains(value))
                list.Add(value);
        }
    }
}
