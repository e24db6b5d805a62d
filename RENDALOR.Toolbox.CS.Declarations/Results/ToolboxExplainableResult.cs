using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// Transport form of a result the client can explain: the chemical, list and text behind it, and its child results
    /// (by <see cref="TreeId"/>).
    /// </summary>
    [DataContract]
    public class ToolboxExplainableResult : ToolboxResult
    {
        private static int _treeIdGenerator;

        public ToolboxExplainableResult(string caption, string explainer, IToolboxObjectId producerObject)
        {
            Caption = caption;
            Explainer = explainer;
            ProducerObject = producerObject;
            TreeId = Interlocked.Increment(ref _treeIdGenerator);
        }

        [DataMember]
        public int TreeId { get; private set; }

        [DataMember]
        public string Caption { get; private set; }

        [DataMember]
        public string Explainer { get; private set; }

        [DataMember]
        public IToolboxObjectId ProducerObject { get; private set; }

        [DataMember]
        public Guid ExplainStructure { get; set; }

        [DataMember]
        public int? ExplainStructureListId { get; set; }

        [DataMember]
        public int? ExplainListId { get; set; }

        /// <summary>
        /// Id of the tree node that produced the result.
        /// </summary>
        [DataMember]
        public int? Producer { get; set; }

        [DataMember]
        public string ExplainText { get; set; }

        [DataMember]
        public int? ExplainExistListId { get; set; }

        [DataMember]
        public List<Guid> ExplainChemicalsFromExistingList { get; set; }

        [DataMember]
        public List<int> ChildResults { get; private set; } = new List<int>();
    }
}
