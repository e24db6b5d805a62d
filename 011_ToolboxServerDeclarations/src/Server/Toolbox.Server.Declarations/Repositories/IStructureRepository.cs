/*
 * Declares ITBRepositoryBase storage with Add overloads for TautoSet and Smiles entities.
 */
using RENDALOR.Toolbox.Server.Declarations.Substance;
using RENDALOR.Toolbox.Server.Declarations.Substance.Set;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IStructureRepository : ITBRepositoryBase
    {
        void Add(TautoSet entity);
        void Add(Smiles entity);
    }
}
