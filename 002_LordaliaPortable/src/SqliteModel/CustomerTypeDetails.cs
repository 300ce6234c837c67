/*
 * Assigns a customer type string to a customer code at a tenant and location. ModifiedDate may be
 * null.
 */
namespace Lordalia.Portable.SqliteModel
{    
    using System;
    
    public class CustomerTypeDetails
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string Cust_Code { get; set; }
        public string LocCode { get; set; }
        public string CustType { get; set; }
        public Nullable<System.DateTime> ModifiedDate { get; set; }
    }
}
