/*
 * Holds an ItemCode's Price and ACPrice for one TenantId and LocCode, with an Inactive flag and
 * ModifiedDate; no property is a key.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class MenuRawDineIn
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
