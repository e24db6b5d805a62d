/*
 * Declares the PersitInfo attribute, which marks the CyclesSearch properties that
 * CycleSearchPersisted serializes, and EditableCyclesSearch, which reopens the protected setters
 * for editing. Name is the key written before the colon in the line, and the two flags choose
 * between the restriction path, the element list path and the plain value path.
 */
using System;
using System.Collections.Generic;
using RENDALOR.MolGraph.Algorithms.RingPerception;

namespace RENDALOR.MolGraph.Search.Topological
{
    /// <summary>
    /// When both flags are true, the restriction path is taken, because CycleSearchPersisted tests
    /// Restriction first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PersitInfo : Attribute
    {
        public string Name;
        public bool Restriction;
        public bool ElementContainer;

        public PersitInfo(string name, bool restriction, bool elementContainer)
        {
            Name = name;
            Restriction = restriction;
            ElementContainer = elementContainer;
        }
    }

    /// <summary>
    /// Re-declares each restriction and list property with new and the same PersitInfo, adding
    /// public setters that write to the protected base setters.
    /// </summary>
    public class EditableCyclesSearch : CyclesSearch, ICyclesSearch
    {
        [PersitInfo("commonAtoms", true, false)]
        public new Restriction<int> CommonAtoms
        {
            get => base.CommonAtoms;
            set => base.CommonAtoms = value;
        }

        [PersitInfo("cycleSize", true, false)]
        public new Restriction<int> CycleSize
        {
            get => base.CycleSize;
            set => base.CycleSize = value;
        }

        [PersitInfo("cyclesCount", true, false)]
        public new Restriction<int> CycleCount
        {
            get => base.CycleCount;
            set => base.CycleCount = value;
        }

        [PersitInfo("cyclicComponents", true, false)]
        public new Restriction<int> CyclicComponents
        {
            get => base.CyclicComponents;
            set => base.CyclicComponents = value;
        }

        [PersitInfo("atoms", false, true)]
        public new List<AtomRestriction> Atoms
        {
            get => base.Atoms;
            set => base.Atoms = value;
        }

        [PersitInfo("bonds", false, true)]
        public new List<BondRestriction> Bonds
        {
            get => base.Bonds;
            set => base.Bonds = value;
        }

        /// <summary>
        /// Copies the source settings by assignment. The Atoms and Bonds lists are the same List
        /// objects as in the source, so editing them here also changes the source search. The ring
        /// finder created by base() is replaced by the source's RingDefine.
        /// </summary>
        public EditableCyclesSearch(CyclesSearch search)
            : base()
        {
            RingDefine = search.RingDefine;
            CommonAtoms = search.CommonAtoms;
            CycleSize = search.CycleSize;
            CycleCount = search.CycleCount;
            CyclicComponents = search.CyclicComponents;
            Atoms = search.Atoms;
            Bonds = search.Bonds;
            StrictCycles = search.StrictCycles;
            AllAtoms = search.AllAtoms;
        }
    }
}
