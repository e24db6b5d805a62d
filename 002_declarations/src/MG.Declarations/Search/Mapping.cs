using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.MolGraph.Declarations.Search
{
    /// <summary>
    /// Target atoms of one match of a query.
    /// </summary>
    public class Mapping : MappingBase<IConnectedAtom>
    {
        public Mapping(IEnumerable<IConnectedAtom> atoms) : base(atoms)
        {
        }

        /// <summary> Same target atoms as another mapping. </summary>
        public bool SameAtoms(Mapping other) => Mapping.SetEquals(other.Mapping);
    }

    /// <summary>
    /// Matches found by a search; with unique mapping a set of target atoms is kept once.
    /// </summary>
    public class MappingsCollection : IEnumerable<Mapping>
    {
        private readonly List<Mapping> _mappings = new List<Mapping>();

        public bool UniqueMapping { get; }

        public MappingsCollection(bool uniqueMapping)
        {
            UniqueMapping = uniqueMapping;
        }

        public int Count => _mappings.Count;

        public Mapping this[int index] => _mappings[index];

        /// <summary> Adds a match; returns false when unique mapping already holds the same atoms. </summary>
        public bool Add(IEnumerable<IConnectedAtom> atoms)
        {
            var mapping = new Mapping(atoms);
            if (UniqueMapping && _mappings.Any(x => x.SameAtoms(mapping)))
                return false;
            _mappings.Add(mapping);
            return true;
        }

        public IEnumerator<Mapping> GetEnumerator() => _mappings.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Search options of a mapping search.
    /// </summary>
    public class MapOptions : SearchOptions
    {
        /// <summary> Keep a set of target atoms once (default). </summary>
        public bool UniqueMapping { get; set; } = true;

        /// <summary> Stop after this many maps; 0 for all. </summary>
        public int MaxMaps { get; set; }
    }
}
