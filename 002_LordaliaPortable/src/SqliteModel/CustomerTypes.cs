/*
 * Lists customer type names per tenant and location, with a non-nullable modification time.
 */
namespace Lordalia.Portable.SqliteModel
{    
    public class CustomerTypes
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string Type { get; set; }
        public System.DateTime ModifiedDate { get; set; }
    }
}
