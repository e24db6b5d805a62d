using System.IO;

namespace RENDALOR.Toolbox.Server.DAL.Postgree.Database
{
    /// <summary>
    /// The tables of a Toolbox 4 PostgreSQL database (ToolboxSchema.sql); creating them leaves existing tables as they are.
    /// </summary>
    public static class ToolboxSchema
    {
        public static string Script
        {
            get
            {
                using (var stream = typeof(ToolboxSchema).Assembly.GetManifestResourceStream("RENDALOR.Toolbox.Server.DAL.Postgree.Database.ToolboxSchema.sql"))
                using (var reader = new StreamReader(stream))
                    return reader.ReadToEnd();
            }
        }

        public static void Create(NPoco.Database db)
        {
            db.Execute(Script);
        }
    }
}
