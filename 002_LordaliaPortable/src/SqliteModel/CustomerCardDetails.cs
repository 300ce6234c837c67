/*
 * A record of block state per customer code and location. Blocked is set apart from BlockedOn and
 * BlockedBy, so a true flag may come with no time or user.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class CustomerCardDetails
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string Cust_Code { get; set; }
        public string LocCode { get; set; }
        public bool Blocked { get; set; }
        public string Reason { get; set; }
        public DateTime? BlockedOn { get; set; }
        public string BlockedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
