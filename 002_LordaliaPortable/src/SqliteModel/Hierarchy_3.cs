/*
 * Holds the code and description for hierarchy level 3 per tenant and location. Unlike levels 1
 * and 2, it has no SINo.
 */
namespace Lordalia.Portable.SqliteModel
{    
    public class Hierarchy_3
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string H3_Code { get; set; }
        public string Description { get; set; }
        public System.DateTime ModifiedDate { get; set; }
    }
}
