/*
 * Stores price variants for SKUs in a sqlite-net table keyed by Id, so one SkuCode can have
 * several rows with different EanCode, Batch_no, MRP or SalePrice.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class SKUMultiPriceLocal
    {
        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string TenantID { get; set; }
        public string LocCode { get; set; }
        public string SkuCode { get; set; }
        public decimal MRP { get; set; }
        public decimal SalePrice { get; set; }
        public DateTime? LastUpdated { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public string EanCode { get; set; }
        public decimal CostPrice { get; set; }
        public string Batch_no { get; set; }
        public bool Deleted { get; set; }
    }
}
