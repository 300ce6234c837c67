/*
 * Pairs a MainItemCode with an ItemCode and its Qty, UOC, ConvFactor, Price and OpenRate flag for
 * one TenantId and LocCode; the same line fields appear in MenuRawCyoGroups under a Cyo group
 * instead.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class NormalDynamicMenu
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string MainItemCode { get; set; }
        public string ItemCode { get; set; }
        public decimal Qty { get; set; }
        public string UOC { get; set; }
        public decimal ConvFactor { get; set; }
        public decimal Price { get; set; }
        public bool OpenRate { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
