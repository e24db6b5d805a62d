/*
 * Generic base contract that adds Add and int-keyed GetByID to ITBRepositoryBase.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{ 
    public interface ITBRepository<T> : ITBRepositoryBase
    {
        void Add(T entity);
        T GetByID(int id);
    }
}
