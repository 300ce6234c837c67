/*
 * Holds one price and tax row for a PluCode tied to a SkuCode, per TenantId and LocCode, with
 * colour, size, expiry and priority data and no key attribute.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class PLUMaster
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string SkuCode { get; set; }
        public string PluCode { get; set; }
        /// <summary>
        /// PluQty is a float while every price here is a decimal, so mixing them in arithmetic
        /// needs an explicit cast.
        /// </summary>
        public float PluQty { get; set; }
        public decimal CostPrice { get; set; }
        public decimal MRP { get; set; }
        public decimal SalePrice { get; set; }
        public decimal ACP { get; set; }
        public string ColourCode { get; set; }
        public string SizeCode { get; set; }
        public decimal? LastCostPrice { get; set; }
        public decimal? LastACP { get; set; }
        public decimal? DealerSP { get; set; }
        public int? ExpiryMonth { get; set; }
        public int? ExpiryYear { get; set; }
        public int Priority { get; set; }
        public DateTime? CreatedDate { get; set; }
        /// <summary>
        /// Inactive is a nullable bool, so a row can be true, false or unset, and null is not the
        /// same as false.
        /// </summary>
        public bool? Inactive { get; set; }
        public string TaxCode { get; set; }
        public string TaxDesc { get; set; }
        public decimal TaxPerc { get; set; }
        public string TaxGroup { get; set; }
        public decimal CGSTPerc { get; set; }
        public decimal SGSTPerc { get; set; }
        public decimal IGSTPerc { get; set; }
        public DateTime ModifiedDate { get; set; }

    }
}
