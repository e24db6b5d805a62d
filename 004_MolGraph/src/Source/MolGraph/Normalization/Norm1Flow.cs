/*
 * Runs an ordered list of atom-graph modifiers as one composite modifier, and also exposes that
 * list read-only so callers can count, index or enumerate its members. Applying the flow passes
 * the same editable graph through each member in turn, and any failure is rethrown wrapped
 * together with the member that caused it. The version text joins the members' versions in list
 * order and is cached, and the version id is an MD5 hash of that text packed into a Guid.
 */
using System;
using System.Collections.Generic;
using System.Text;

using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Exceptions;

namespace RENDALOR.MolGraph.Normalization
{
    public class NormalizationFlow : IReadOnlyList<IModifyAtomAdjacentContainer>, IModifyAtomAdjacentContainer
    {
        /// <summary>
        /// List order is application order; the constructor copies the given sequence, so later
        /// changes to the source don't alter the flow.
        /// </summary>
        protected readonly List<IModifyAtomAdjacentContainer> _modifiers = new List<IModifyAtomAdjacentContainer>();
        public int Revision { get; } = 1;

        protected NormalizationFlow()
        {
        }

        public NormalizationFlow(IEnumerable<IModifyAtomAdjacentContainer> modifiers)
        {
            foreach(IModifyAtomAdjacentContainer modifier in modifiers)
            {
                _modifiers.Add(modifier);
            }
        }

        public IEnumerable<Type> Elements()
        {
            foreach(var modifier in _modifiers)
                yield return modifier.GetType();

        }

        /// <summary>
        /// Empty means not yet built; if every member's version is empty, the cache stays empty and
        /// is rebuilt on each call, with the same result.
        /// </summary>
        string _version = string.Empty;

        private string GetVersionString()
        {
            if(_version == string.Empty)
            {
                // this is the version string sequence of the modifiers
                foreach( var modifier in _modifiers)
                {
                    // Versions "1" and "2.0" join with no separator into "12.0".
                    _version += modifier.Version;
                }
            }

            return _version;
        }

        Guid _versionUid = Guid.Empty;

        private Guid GetVersionId()
        {
            if(_versionUid == Guid.Empty)
            {
                string version = GetVersionString();

                // Convert the version string to a GUID hash
                using (System.Security.Cryptography.MD5 md5Hash = System.Security.Cryptography.MD5.Create())
                {
                    // MD5 gives exactly 16 bytes, the length the Guid constructor needs.
                    byte[] hash = md5Hash.ComputeHash(Encoding.Default.GetBytes(version));
                    _versionUid = new Guid(hash);
                }
            }

            return _versionUid;
        }

        /// <summary>
        /// Apply the modification to a container
        /// </summary>
        /// <param name="container"></param>
        public void Normalize(IEditableAtomsGraph container)
        {
            Modify(container);
        }

        /// <summary>
        /// Apply the modification to a container
        /// </summary>
        /// <param name="container"></param>
        public void Modify(IEditableAtomsGraph container)
        {
            // Holds the member being run so the catch can name it in the wrapped exception.
            IModifyAtomAdjacentContainer modifier = null;

            try
            {
                foreach (var m in _modifiers)
                {
                    modifier = m;

                    // Members work in place on one graph, so each one sees the changes made by the
                    // members before it.
                    m.Modify(container);
                }
            }
            catch(Exception ex)
            {
                // wrap-up
                throw new MoleculeOperationException(modifier, container, ex);
            }
        }

        public string Description()
        {
            string description = string.Empty;

            foreach (var modifier in _modifiers)
            {
                // Descriptions are joined in list order with no separator.
                description += modifier.Description();
            }

            return description;
        }

        public string Version => GetVersionString();

        public Guid VersionId => GetVersionId();

        // it is generic it does not have a name it is just a flow
        public string Name => "NormalizationFlow";

        public IEnumerator<IModifyAtomAdjacentContainer> GetEnumerator()
        {
            return _modifiers.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int Count => _modifiers.Count;
        /// <summary>
        /// An index outside 0 to Count-1 throws from the underlying List.
        /// </summary>
        public IModifyAtomAdjacentContainer this[int index] => _modifiers[index];
    }
}
