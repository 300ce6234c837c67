/*
 * Holds an ItemCode's Price and Inactive flag for one TenantId and LocCode, with a ModifiedDate;
 * unlike MenuRawDineIn it has no ACPrice.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class MenuRawPickup
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string ItemCode { get; set; }
        public decimal Price { get; set; }
        public bool Inactive { get; set; }
        public DateTime ModifiedDate { get; set; }

    }
}
