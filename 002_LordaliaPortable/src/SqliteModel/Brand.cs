/*
 * A plain record of id, tenant, location, code and description strings, plus a non-nullable
 * modification time.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class Brand
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string BrandCode { get; set; }
        public string BrandDesc { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
