/*
 * Extends IUnitOfWork for imports. It exposes the source, endpoint-path, data and substance
 * repositories as properties, alongside direct Add methods for a Source, an InventorySubstance2
 * and a DataPoint.
 */
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using RENDALOR.Toolbox.Server.Declarations.Substance;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IImportUnitOfWork : IUnitOfWork
    {
        ISourceRepository Source { get; }
        IEndpointPathRepository EndpointPath { get; }
        IDataRepository Data { get; }
        ISubstanceRepository Substance { get; }

        void Add(Source source);
        void Add(InventorySubstance2 substance);
        void AddDataPoint(DataPoint dataPoint);
    }

}
