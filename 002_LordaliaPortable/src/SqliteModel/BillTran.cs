/*
 * A flat record of 60 public get/set properties with no behaviour of its own. sqlite-net, imported
 * here for its PrimaryKey attribute, maps each property to a column of this type's table. The
 * record only stores values, so every total, tax split and discount must be worked out by the code
 * that fills it.
 */
using SQLite;
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class BillTran
    {
        /// <summary>
        /// Id is a string key with no auto-increment, so the caller must set a distinct value
        /// before inserting. An insert that reuses an existing Id fails on the key constraint.
        /// </summary>
        [PrimaryKey]
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public int BillNo { get; set; }
        public DateTime? BillDate { get; set; }
        public int? PosMachineNo { get; set; }
        public int? ShiftNo { get; set; }
        public string SkuCode { get; set; }
        public string PluCode { get; set; }
        public string EanCode { get; set; }
        public string HG_Code { get; set; }
        /// <summary>
        /// Qty is a nullable float, while FreeQty below is a non-null decimal. The two quantities
        /// differ in precision and in how an unset value looks: null here, 0 there.
        /// </summary>
        public float? Qty { get; set; }
        public decimal? Price { get; set; }
        public decimal? SalePrice { get; set; }
        public string QdiscountCode { get; set; }
        public decimal? QdiscountPercent { get; set; }
        public decimal? QdiscountAmount { get; set; }
        public decimal? MdiscountPercent { get; set; }
        public decimal? MdiscountAmount { get; set; }
        public string VoidFlag { get; set; }
        public decimal? PriceOverride { get; set; }
        public int? ManualBillNo { get; set; }
        public string BillMode { get; set; }
        public string Gst { get; set; }
        public string GstDesc { get; set; }
        public decimal? GstPercent { get; set; }
        public decimal? GstAmount { get; set; }
        public decimal? OverallDiscAmt { get; set; }
        public string SalesManCode { get; set; }
        public string ReasonCode { get; set; }
        public decimal? MRP { get; set; }
        public decimal? OtherCharge { get; set; }
        public decimal? ServiceTax { get; set; }
        public string PromoCode { get; set; }
        public string PromoType { get; set; }
        public string OfferSameItem { get; set; }
        public string PromoCondition { get; set; }
        /// <summary>
        /// From here on most amounts are non-nullable decimals, so a new record reads 0 for them
        /// rather than null. Code cannot tell an unset promo or tax value from a real zero.
        /// </summary>
        public decimal FreeQty { get; set; }
        public string OfferType { get; set; }
        public decimal PromoDiscPer { get; set; }
        public decimal PromoDiscvalue { get; set; }
        public decimal PromoDiscAmt { get; set; }
        public decimal CGSTPer { get; set; }
        public decimal CGSTVal { get; set; }
        public decimal SGSTPer { get; set; }
        public decimal SGSTVal { get; set; }
        public decimal IGSTPer { get; set; }
        public decimal IGSTVal { get; set; }
        public string HSNCode { get; set; }
        public decimal CESSPerPc { get; set; }
        public decimal CessPerc { get; set; }
        public decimal CessVal { get; set; }
        public string MenuType { get; set; }
        public int LineNo { get; set; }
        public int SubLineNo { get; set; }
        public decimal? AvgCP { get; set; }
        public decimal? CostPrice { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public string KOTNO { get; set; }
        public string BatchNo { get; set; }
    }
}
