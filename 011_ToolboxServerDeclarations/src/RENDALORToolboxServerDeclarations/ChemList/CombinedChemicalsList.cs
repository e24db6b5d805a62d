/*
 * Structure list that also records which lists it was combined from and the logical operation
 * used; the structures themselves go to the StructureList base.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.ListCreateOptions;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;

namespace RENDALOR.Toolbox.Server.Declarations.ChemList
{
    public class CombinedChemicalsList : StructureList
    {
        public IReadOnlyList<StructureList> ListsToCombine { get; }
        public LogicalOperation Operation { get; }

        public CombinedChemicalsList(GeneralChemicalGroup createOptions, Document document, AbstractListContainer parentList,
            IEnumerable<IStructure> structures, IDomainTask task,
            IEnumerable<StructureList> listsToCombine, LogicalOperation operation)
            : base(createOptions, document, parentList, structures, task)
        {
            // Copies the source lists into a new list, so later changes to the passed sequence do
            // not alter ListsToCombine.
            var lst = new List<StructureList>();
            lst.AddRange(listsToCombine);
            ListsToCombine = lst;
            Operation = operation;
        }
    }
}
