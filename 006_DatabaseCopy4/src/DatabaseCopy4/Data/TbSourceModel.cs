namespace Toolbox.DatabaseCopy4.Data
{
    /// <summary>
    /// A source chosen for copying; the readers load it by its ID in the source database.
    /// </summary>
    public class TbSourceModel
    {
        public int ID { get; set; }

        public string Name { get; set; }

        /// <summary>A database (with data) rather than an inventory.</summary>
        public bool IsDatabase { get; set; }
    }
}
