/*
 * Holds points totals for a customer at a tenant and location. Accumulated and redeemed points are
 * kept as separate decimals, and no net figure is stored.
 */
namespace Lordalia.Portable.SqliteModel
{    
    public class CustomerPointsTrans
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string Cust_Code { get; set; }
        public string LocCode { get; set; }
        public decimal TotalPointsAccumulate { get; set; }
        public decimal TotalPointsRedeem { get; set; }
        public System.DateTime ModifiedDate { get; set; }
    }
}
