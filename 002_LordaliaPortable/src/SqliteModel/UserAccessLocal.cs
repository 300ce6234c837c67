using SQLite;

namespace Lordalia.Portable.SqliteModel
{
    /// <summary>
    /// Whether a user may use one sub-module (for example "Void"), as downloaded with the masters.
    /// </summary>
    public class UserAccessLocal
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string UserId { get; set; }
        public string SubModuleName { get; set; }
        public bool IsAccess { get; set; }
    }
}
