using System;
using System.Collections.Generic;
using System.Linq;
using Toolbox.General.Helper;

namespace Toolbox.General.ChemId
{
    /// <summary>
    /// Class representing the name collection for a chemical entity. Also implements
    /// interface IEquatable for comparisons.
    /// </summary>
    [Serializable]
    public class NamesCollection : IChemicalNames, IEquatable<IChemicalNames>
    {
        /// <summary>
        /// Null until the first synonym is added, so Synonims and AllNames yield nothing until
        /// then. The set compares case-sensitively until Filter rebuilds it case-insensitively.
        /// </summary>
        private HashSet<string> _synonims;

        /// <summary>
        /// Gets or sets the chemical name
        /// </summary>
        public string ChemicalName { get; set; }

        /// <summary>
        /// Gets or sets the IUPAC name
        /// </summary>
        public string IupacName { get; set; }

        /// <summary>
        /// Iterates over the synonims defined in this instance
        /// </summary>
        public IEnumerable<string> Synonims
        {
            get
            {
                if (_synonims != null)
                    foreach (string syn in _synonims)
                        yield return syn;
            }
        }

        /// <summary>
        /// Returns a list with all the names defined
        /// </summary>
        public IEnumerable<string> AllNames
        {
            get
            {
                if (!string.IsNullOrEmpty(ChemicalName))
                    yield return ChemicalName;
                if (!string.IsNullOrEmpty(IupacName))
                    yield return IupacName;
                if (_synonims != null)
                    foreach (string syn in _synonims)
                        yield return syn;
            }
        }

        /// <summary>
        /// Checks if this instance has the same names as the given instance
        /// </summary>
        /// <param name="other">The other instance with names to be compared</param>
        public bool Equals(IChemicalNames other)
        {
            if (other == null)
                return false;
            // Equal only when both sides list the same number of names and every name of the other
            // instance appears here. Order is not considered, and names are compared
            // case-sensitively.
            if (AllNames.Count() != other.AllNames.Count())
                return false;
            return other.AllNames.All(name => AllNames.Any(x => x == name));
        }

        /// <summary>
        /// Adds a synonim to the current synonim list
        /// </summary>
        /// <param name="aSynonim"></param>
        public void AddSynonim(string aSynonim)
        {
            if (_synonims == null)
                _synonims = new HashSet<string>();
            _synonims.Add(aSynonim);
        }

        /// <summary>
        /// Adds a series of synonims to the current synonim list.
        /// </summary>
        /// <param name="synonims"></param>
        public void AddSynonims(IEnumerable<string> synonims)
        {
            // Materialised once so the input is enumerated only once. An empty input returns early
            // and leaves _synonims null.
            string[] synlist = synonims as string[] ?? synonims.ToArray();
            if (!synlist.Any())
                return;
            if (_synonims == null)
                _synonims = new HashSet<string>();
            foreach (string synonim in synlist)
                _synonims.Add(synonim);
        }

        /// <summary>
        /// Filters the name info and cleans certain extra characters
        /// </summary>
        /// <param name="listSeparator">The list separator</param>
        public void Filter(string listSeparator)
        {
            if(!string.IsNullOrWhiteSpace(ChemicalName))
            {
                //First attempt to see if the ChemName contains several names.
                List<string> entries = ChemNameHelper.FilterChemName(ChemicalName,listSeparator).ToList();
                // The first entry becomes the chemical name, or null if the helper returns no
                // entries. The rest move into the synonyms, so they pass through the synonym
                // filtering below.
                ChemicalName = entries.FirstOrDefault();
                for (int i = 1; i < entries.Count; i++)
                    AddSynonim(entries[i]);
            }

            if(_synonims!=null)
            {
                var processed = ChemNameHelper.FilterChemNames(_synonims,listSeparator);
                // Rebuilt with a case-insensitive comparer, so synonyms differing only in case
                // collapse into one. The chemical name is then removed in any casing.
                _synonims = new HashSet<string>(processed, StringComparer.InvariantCultureIgnoreCase);
                if (!string.IsNullOrWhiteSpace(ChemicalName))
                    _synonims.Remove(ChemicalName);
            }
        }
    }
}
