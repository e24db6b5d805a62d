/*
 * Holds one database's name and version string, with the Firebird flag false until set.
 */
namespace Toolbox.DatabaseCopy4.Data
{
    public class AvailableDBs
    {
        public bool IsFirebirdDB { get; set; }
        public string ToolboxVersion { get; set; }
        public string DatabaseName { get; set; }

        public AvailableDBs()
        {
            IsFirebirdDB = false;
        }
    }
}
