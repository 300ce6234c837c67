/*
 * Has the same fields as MenuRawPickup: an ItemCode's Price and Inactive flag per TenantId and
 * LocCode, with no key attribute.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class MenuRawTakeAway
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
