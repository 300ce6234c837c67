/*
 * Holds the credit limit and outstanding amount for one customer at a tenant and location.
 */
namespace Lordalia.Portable.SqliteModel
{    
    public class CustomerCreditTrans
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string Cust_Code { get; set; }
        public string LocCode { get; set; }
        /// <summary>
        /// Both amounts are strings, so any arithmetic needs parsing first.
        /// </summary>
        public string CreditLimit { get; set; }
        public string OSAmout { get; set; }
        public System.DateTime ModifiedDate { get; set; }
    }
}
