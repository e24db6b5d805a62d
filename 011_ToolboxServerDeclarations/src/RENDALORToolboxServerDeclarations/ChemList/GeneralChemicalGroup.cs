/*
 * List creation options holding a caption, list type, required result providers and the options of
 * the lists they were derived from. History flattens this parent graph into one ordered list that
 * starts with these options.
 */
using Toolbox.General.ChemicalList;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.Toolbox.Server.Declarations.ChemList
{
    public class GeneralChemicalGroup : IListCreationOptions
    {
        public readonly PredefinedResultProviderType RequiredProducers;
        private readonly List<IListCreationOptions> _parentOptions = new List<IListCreationOptions>();

        public GeneralChemicalGroup(IListCreationOptions parentListOptions, string listCaption, ChemListType listType
            , PredefinedResultProviderType requiredProducers)
        {
            ListCaption = listCaption;
            ListType = listType;
            RequiredProducers = requiredProducers;
            // A null parent gives options with no parents.
            if (parentListOptions != null)
                _parentOptions.Add(parentListOptions);
        }

        public GeneralChemicalGroup(IEnumerable<IListCreationOptions> parentListsOptions, string listCaption,
            ChemListType listType
            , PredefinedResultProviderType requiredProducers)
        {
            ListCaption = listCaption;
            ListType = listType;
            RequiredProducers = requiredProducers;
            // List.AddRange throws ArgumentNullException for a null sequence, so pass an empty
            // sequence for options without parents.
            _parentOptions.AddRange(parentListsOptions);
        }

        public virtual string Caption => ListCaption;
        public string ListCaption { get; set; }
        public ChemListType ListType { get; }
        public virtual ListCreatePurpose Purpose => ListCreatePurpose.Undefined;
        public IReadOnlyList<IListCreationOptions> Parents => _parentOptions;

        /// <summary>
        /// Pushes in pre-order: a node, then the whole history of each parent in turn; an ancestor
        /// reachable along several paths is pushed once per path.
        /// </summary>
        static void AddHistory(Stack<IListCreationOptions> h, IListCreationOptions lco)
        {
            h.Push(lco);
            foreach (var parent in lco.Parents)
            {
                AddHistory(h, parent);
            }
        }

        /// <summary>
        /// A Stack enumerates newest first, so Reverse restores push order. Example: A with parents
        /// B and C, and B with parent D, pushes A, B, D, C; the stack yields C, D, B, A, and
        /// History is A, B, D, C.
        /// </summary>
        public IReadOnlyList<IListCreationOptions> History
        {
            get
            {
                var stack = new Stack<IListCreationOptions>();
                AddHistory(stack, this);
                return stack.Reverse().ToList();
            }
        }
    }
}
