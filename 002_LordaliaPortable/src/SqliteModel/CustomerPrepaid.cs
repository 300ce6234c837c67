/*
 * Holds prepaid and utilised amounts for one customer. Both are strings, so any balance
 * calculation has to parse them first.
 */
namespace Lordalia.Portable.SqliteModel
{    
    public class CustomerPrepaid
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string Cust_Code { get; set; }
        public string LocCode { get; set; }
        public string PrepaidAmount { get; set; }
        public string UtilisedAmount { get; set; }
        public System.DateTime ModifiedDate { get; set; }
    }
}
