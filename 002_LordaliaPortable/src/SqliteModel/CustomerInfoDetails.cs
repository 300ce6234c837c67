/*
 * Holds a passport number and occupation for a customer at a tenant and location. Unlike its
 * sibling customer classes, it has no ModifiedDate.
 */
namespace Lordalia.Portable.SqliteModel
{    
    public class CustomerInfoDetails
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string Cust_Code { get; set; }
        public string LocCode { get; set; }
        public string PassportNo { get; set; }
        public string Occupation { get; set; }
    }
}
