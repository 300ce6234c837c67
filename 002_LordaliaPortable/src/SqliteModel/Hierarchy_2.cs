/*
 * Holds the code and description for hierarchy level 2 per tenant and location. SINo is an int
 * that defaults to 0.
 */
namespace Lordalia.Portable.SqliteModel
{    
    public class Hierarchy_2
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string H2_Code { get; set; }
        public string Description { get; set; }
        public System.DateTime ModifiedDate { get; set; }
        public int SINo { get; set; }
    }
}
