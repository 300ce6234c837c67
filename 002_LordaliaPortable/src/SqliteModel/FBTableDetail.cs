/*
 * Links a table number to a POS location code within a tenant and location, with a modification
 * time.
 */
namespace Lordalia.Portable.SqliteModel
{    
    public class FBTableDetail
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string FbTableNo { get; set; }
        public string POSLocCode { get; set; }
        public System.DateTime ModifiedDate { get; set; }
    }
}
