/*
 * Holds the settings for a data-gathering run: a copied list of sources, a substance mode, two
 * metadata-loading delegates and optional mandatory descriptions. Mandatory descriptions come from
 * three places: a delegate whose setter is protected, a per-path table and a global list.
 * GetAllRestriction merges them for one path in that order: delegate, then per-path, then global.
 * Both collections are created on first add, so null means nothing was added there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using Toolbox.General;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Metadata;

namespace RENDALOR.Toolbox.Server.Declarations.Helpers
{
    public class GatherDataOptions
    {
        public readonly IReadOnlyList<Source> Databases;

        public RequereMetadataDelegate LoadTextMetadata { get; protected set; }
        public RequereMetadataDelegate LoadNumericalMetadata { get; protected set; }
        public MandatoryMetadataDelegate MandatoryMetadata { get; protected set; }

        public readonly SubstanceMode SubstanceMode;

        private List<IDescription> _globalMandatoryDescription;
        private Dictionary<string, IList<IDescription>> _specifiMandatoryDesriptions;

        /// <summary>
        /// True once any specific or global description has been added or the delegate is set; it
        /// does not check whether a given path has a match.
        /// </summary>
        public bool HasDataRestriction => !(_specifiMandatoryDesriptions == null && _globalMandatoryDescription == null) || MandatoryMetadata != null;

        public IEnumerable<IDescription> GetAllRestriction(IRigidPath path)
        {
            var ret = new List<IDescription>();
            if (MandatoryMetadata != null)
                ret.AddRange(MandatoryMetadata(path));
            if (_specifiMandatoryDesriptions != null)
            {
                // Lookup uses the same normalised key as the add methods, so the path segments
                // "Foo","Bar" find entries added under "foo","BAR".
                var key = GetPathKey(path);
                if (_specifiMandatoryDesriptions.TryGetValue(key, out var defs))
                    ret.AddRange(defs);
            }
            if (_globalMandatoryDescription != null) ret.AddRange(_globalMandatoryDescription);

            return ret;
        }

        /// <summary>
        /// Creates the dictionary and an empty list for the key on first use and returns the stored
        /// list, so callers add straight into the table.
        /// </summary>
        IList<IDescription> GetSpecificDescList(IRigidPath path)
        {
            if (_specifiMandatoryDesriptions == null) _specifiMandatoryDesriptions = new Dictionary<string, IList<IDescription>>();
            var key = GetPathKey(path);
            if (!_specifiMandatoryDesriptions.TryGetValue(key, out var defs))
            {
                defs = new List<IDescription>();
                _specifiMandatoryDesriptions.Add(key, defs);
            }
            return defs;
        }

        /// <summary>
        /// Lower-cases each segment and joins with "#", e.g. "Foo","Bar" gives "foo#bar", which
        /// makes matching ignore case.
        /// </summary>
        private string GetPathKey(IRigidPath path) => string.Join("#", path.Select(x => x.ToLower()));

        public void AddSpecificMandatory(IRigidPath path, IDescription mandatory) => GetSpecificDescList(path).Add(mandatory);

        public void AddGlobalMandatory(IDescription mandatory)
        {
            if(_globalMandatoryDescription==null)
                _globalMandatoryDescription = new List<IDescription>();

            _globalMandatoryDescription.Add(mandatory);
        }

        public GatherDataOptions(IEnumerable<Source> databases, SubstanceMode substanceMode, RequereMetadataDelegate loadTextMetadata,
            RequereMetadataDelegate loadNumericalMetadata)
        {
            LoadTextMetadata = loadTextMetadata;
            LoadNumericalMetadata = loadNumericalMetadata;
            SubstanceMode = substanceMode;
            // Copies the sequence into a new list, so later changes to the caller's collection do
            // not reach Databases; null gives an empty list.
            Databases = databases == null ? new List<Source>() : new List<Source>(databases);
        }
    }
}
