/*
 * Declares Source storage on top of ITBRepository. It has Register overloads typed for Inventory,
 * Database and TrainingSet, plus Delete, Update, FindByName and listing, either untyped or by
 * RegisteredSource subtype.
 */
using RENDALOR.Toolbox.Server.Declarations.Sources;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Toolbox.General.EndpointTree.Statistic;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface ISourceRepository : ITBRepository<Source>
    {
        void Register(Inventory source);
        void Register(Database source);
        void Register(TrainingSet source);

        void Delete(Source source);
        void Update(Source source);

        Source FindByName(string name);

        ICollection<Source> GetAll();
        ICollection<T> GetAll<T>() where T:RegisteredSource;
    }
}
