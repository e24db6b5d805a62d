using RENDALOR.Toolbox.Server.DAL.Postgree.Database;
using StructureMap;

namespace RENDALOR.Toolbox.Server.DAL.Postgree.Initialization
{
    /// <summary>
    /// Start-up of the PostgreSQL DAL.
    /// </summary>
    public static class Initialiazer
    {
        /// <summary>
        /// The repositories map rows by NPoco (no Dapper type maps); what the database needs before they run is its tables,
        /// created here when missing.
        /// </summary>
        public static void InitDapperTypeMapping(IContainer container)
        {
            using (var db = container.GetInstance<NPoco.Database>())
                ToolboxSchema.Create(db);
        }
    }
}
