using SQLite;

namespace Lordalia.Portable.SqliteModel
{
    /// <summary>
    /// Store data row downloaded with the masters.
    /// </summary>
    public class StoreDataLocal
    {
        [PrimaryKey]
        public string Id { get; set; }
    }
}
