/*
 * Holds an item group code and name per tenant and location, with two boolean options that default
 * to false until set.
 */
namespace Lordalia.Portable.SqliteModel
{    
    public class GroupMast
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string GroupCode { get; set; }
        public string GroupName { get; set; }
        public bool ColourDetails { get; set; }
        public bool ConsiderCD { get; set; }
        public System.DateTime ModifiedDate { get; set; }
    }
}
