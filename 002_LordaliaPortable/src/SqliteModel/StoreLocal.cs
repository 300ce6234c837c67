namespace Lordalia.Portable.SqliteModel
{
    /// <summary>
    /// A store of the tenant, as the store list call returns it.
    /// </summary>
    public class StoreLocal
    {
        public string LocCode { get; set; }
        public string LocName { get; set; }
    }
}
