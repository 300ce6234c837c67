/*
 * Holds a per-customer discount percentage for a tenant and location. DiscountPercent is a
 * decimal, unlike the float DiscPerc of Discount.
 */
namespace Lordalia.Portable.SqliteModel
{    
    public class CustomerDiscount
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string Cust_Code { get; set; }
        public string LocCode { get; set; }
        public decimal DiscountPercent { get; set; }
        public System.DateTime ModifiedDate { get; set; }
    }
}
