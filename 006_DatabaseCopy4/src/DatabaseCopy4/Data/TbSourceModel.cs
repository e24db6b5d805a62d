namespace Toolbox.DatabaseCopy4.Data
{
    /// <summary>
    /// A source chosen for copying; the readers load it by its ID in the source database.
    /// </summary>
    public class TbSourceModel
    {
        public int ID { get; set; }
    }
}
