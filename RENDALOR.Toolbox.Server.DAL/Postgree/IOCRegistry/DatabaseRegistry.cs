using StructureMap;

namespace RENDALOR.Toolbox.Server.DAL.Postgree.IOCRegistry
{
    /// <summary>
    /// Database-level registrations of the PostgreSQL DAL. The NPoco database itself is registered by the start-up code
    /// from its connection string, so nothing is left to register here.
    /// </summary>
    public class DatabaseRegistry : Registry
    {
    }
}
