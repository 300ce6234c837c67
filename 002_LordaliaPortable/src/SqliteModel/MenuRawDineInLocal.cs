/*
 * Has the same fields as MenuRawDineIn but, unlike every other Local class here, marks no primary
 * key, so no key rejects repeated Ids.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class MenuRawDineInLocal
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string ItemCode { get; set; }
        public decimal Price { get; set; }
        public decimal ACPrice { get; set; }
        public bool Inactive { get; set; }
        public DateTime ModifiedDate { get; set; }

    }
}
