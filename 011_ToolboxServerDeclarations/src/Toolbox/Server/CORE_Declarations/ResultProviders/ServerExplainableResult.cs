/*
 * Holds one node of an explanation tree on the server: a caption and explainer text, the producing
 * provider, and optional links to a structure, an explanation list or a subset of an existing
 * list. Nodes nest through ChildResults, and the two text walks flatten that tree recursively.
 * ToTransport turns a single node into its transport form and links it to an already converted
 * parent by tree id. It does not descend into the children, so the caller has to convert each
 * child itself and pass in its parent's transport node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using global::Toolbox.General.Objects;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.CS.Declarations.Results;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders
{
    public class ServerExplainableResult
    { 
        public readonly IToolboxObjectId ProducerObject;
        public readonly ResultProvider Producer;

        public readonly List<ServerExplainableResult> ChildResults = new List<ServerExplainableResult>();
        private List<IStructure> _existingSubStrucs;

        public string Caption{ get; private set; }

        /// <summary>
        /// Returns one caption path per leaf, joining captions from this node downward. With
        /// delimiter "/", a node "A" whose children are a leaf "B" and a node "C" with leaf "D"
        /// yields "A/B" and "A/C/D".
        /// </summary>
        public IEnumerable<string> FlatCaptions(string delimiter)
        {
            if (!ChildResults.Any())
                yield return Caption;
            else
            {
                foreach (ServerExplainableResult childRes in ChildResults)
                {
                    IEnumerable<string> childFlat = childRes.FlatCaptions(delimiter);
                    foreach (string childF in childFlat)
                    {
                        yield return Caption + delimiter + childF;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the tree one line per node in pre-order, and each level of depth adds one more
        /// delimiter in front. The same "A", "B", "C", "D" tree gives "A", "\tB", "\tC" and
        /// "\t\tD".
        /// </summary>
        public IEnumerable<string> TreeText(string delimiter="\t")
        {
            if (!ChildResults.Any())
                yield return Caption;
            else
            {
                yield return Caption;
                foreach (ServerExplainableResult childRes in ChildResults)
                {
                    IEnumerable<string> childFlat = childRes.TreeText(delimiter);
                    foreach (string childF in childFlat)
                    {
                        yield return delimiter + childF;
                    }
                }
            }
        }


        public string Explainer{ get; private set; }


        public IStructure ExplainStructure { get; private set; }
        private StructureList ExplainStructureList { get; set; }
        public StructureList ExplainList { get; private set; } //might be null

        /// <summary>
        /// Stores the list as given; when makeItOrphan is true the list is also flagged as an
        /// orphan.
        /// </summary>
        public void SetExplainLit(StructureList explainLit, bool makeItOrphan)
        {
            ExplainList = explainLit;
            if (makeItOrphan)
                ExplainList.IsOrphan = true;
        }

        public string StrPayload { get; }

        public StructureList ExistingParentList { get; private set; } //might be null

        public List<IStructure> ExistingSubStrucs => _existingSubStrucs;


        public ServerExplainableResult(ResultProvider producer, IStructure struc, StructureList strucOwnerList, string caption, string toExplain, string explainer, IToolboxObjectId producerObject = null)
        {
            Caption = caption;
            Explainer = explainer;
            ProducerObject = producerObject;
            Producer = producer;
            StrPayload = toExplain;
            SetExplainStructure(struc, strucOwnerList);
        }

        /// <summary>
        /// The structure and its owner list must be given together or left out together; supplying
        /// only one of them throws ArgumentException.
        /// </summary>
        public void SetExplainStructure(IStructure struc, StructureList ownerList)
        {
            if (struc != null && ownerList == null)
                throw new ArgumentException("SetExplainStructure null list");
            if (struc == null && ownerList != null)
                throw new ArgumentException("SetExplainStructure null struc");
            ExplainStructure = struc;
            ExplainStructureList = ownerList;
        }

        /// <summary>
        /// Copies onlyStructures into a new list right away, so a lazy sequence is read once, here.
        /// ToTransport only reads this subset when the parent list is set, and both are set here
        /// together.
        /// </summary>
        public void SetExplainListAsSubSet(StructureList fullList, IEnumerable<IStructure> onlyStructures)
        {
            ExistingParentList = fullList;
            _existingSubStrucs = new List<IStructure>(onlyStructures);
        }

        /// <summary>
        /// Creates transport replication of this result
        /// </summary>
        /// <returns>transport representation</returns>
        public ToolboxExplainableResult ToTransport(ToolboxExplainableResult parentNode)
        {
            // A missing structure is sent as Guid.Empty, and missing lists or producer are sent as
            // null ids.
            ToolboxExplainableResult node = new ToolboxExplainableResult(Caption, Explainer, ProducerObject) 
            {
                ExplainStructure = ExplainStructure?.UniqueId ?? Guid.Empty,
                ExplainStructureListId = ExplainStructureList?.Id,
                ExplainListId = ExplainList?.Id,
                Producer = Producer?.Id,
                ExplainText = StrPayload
            };

            if (ExistingParentList != null)
            {
                node.ExplainExistListId = ExistingParentList.Id;
                node.ExplainChemicalsFromExistingList = ExistingSubStrucs.Select(s => s.UniqueId).ToList();
            }

            // Only the child's tree id goes into the parent's ChildResults; the parent node must
            // already exist on the transport side.
            if (parentNode != null)
                parentNode.ChildResults.Add(node.TreeId);
            return node;
        }

        public void SetExplainer(string newExplainer)
        {
            Explainer = newExplainer;
        }

        public void SetCaption(string newCaption)
        {
            Caption = newCaption;
        }
    }
}
