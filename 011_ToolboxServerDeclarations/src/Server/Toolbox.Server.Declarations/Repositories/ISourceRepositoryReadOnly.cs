/*
 * Declares source lookups by int ID, by name and by RegisteredSource subtype, along with Contains.
 * It also declares Add and Remove for RegisteredSource entries.
 */
using RENDALOR.Toolbox.Server.Declarations.Sources;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface ISourceRepositoryReadOnly : ITBRepositoryBase
    {
        ICollection<T> GetAll<T>() where T : RegisteredSource;
        Source GetByID(int id);
        bool Contains(int id);
        Source GetByName(string name);

        void Add(RegisteredSource source);
        void Remove(RegisteredSource source);
    }

}
