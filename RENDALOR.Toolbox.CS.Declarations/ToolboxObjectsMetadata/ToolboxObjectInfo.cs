/*
 * Extends the transport id (caption, guid and version) with what a client needs to show and work
 * with a toolbox object: option and domain flags, names of client modules, about information,
 * extra actions and whether it can be deleted. The calculator, database, metaboliser, profiler and
 * QSAR info types derive from it. Most members are publicly settable; ResultsExplainer and the
 * mixture and tautomer flags change only through SetOptions.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Toolbox.General.ExtraAction;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Transport form of the information about a toolbox object that the client shows and works with.
    /// </summary>
    [DataContract]
    public class ToolboxObjectInfo : ToolboxObjectId, IToolboxObjectInfo
    {
        /// <summary>
        /// Copies caption, guid and version from id, so id must not be null.
        /// </summary>
        public ToolboxObjectInfo(IToolboxObjectId id) : base(id)
        {
        }

        public ToolboxObjectInfo(string caption, System.Guid guid, System.Version version) : base(caption, guid, version)
        {
        }

        [DataMember]
        public bool HasOptions { get; set; }

        [DataMember]
        public bool HasDomain { get; set; }

        /// <summary>
        /// False until SetOptions runs, since it has a private setter and no constructor sets it.
        /// </summary>
        [DataMember]
        public bool WorkWithMixtures { get; private set; }

        [DataMember]
        public bool WorkWithTautomericSets { get; private set; }

        [DataMember]
        public string ClientOptionsModule { get; set; }

        [DataMember]
        public string ClientDomainExplainer { get; set; }

        [DataMember]
        public string ResultsExplainer { get; private set; }

        [DataMember]
        public string ClientVisualizer { get; set; }

        [DataMember]
        public ITbObjectAbout ObjectAbout { get; set; }

        /// <summary>
        /// Keeps the assigned sequence object itself, not a copy, so later changes to that
        /// collection show through.
        /// </summary>
        [DataMember]
        public IEnumerable<ExtraActionInfo> ExtraActions { get; set; }

        [DataMember]
        public bool CanBeDeleted { get; set; }

        /// <summary>
        /// Sets the options the object was built with.
        /// </summary>
        public void SetOptions(string resultsExplainer, bool workWithMixtures, bool workWithTautomericSets)
        {
            // All three values are set together; before this call ResultsExplainer is null and
            // both flags are false.
            ResultsExplainer = resultsExplainer;
            WorkWithMixtures = workWithMixtures;
            WorkWithTautomericSets = workWithTautomericSets;
        }
    }
}
