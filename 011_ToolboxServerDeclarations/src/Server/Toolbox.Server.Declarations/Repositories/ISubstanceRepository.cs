/*
 * Declares InventorySubstance2 storage on top of ITBRepository. It adds AddSubstance and a GetAll
 * that needs an ISourceRepositoryReadOnly and takes zero or more substance sources.
 */
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using System.Collections.Generic;
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface ISubstanceRepository : ITBRepository<InventorySubstance2>
    {
        void AddSubstance(InventorySubstance2 substance2);

        IEnumerable<InventorySubstance2> GetAll(ISourceRepositoryReadOnly srepo, params ISubstanceSource[] source);
    }
}
