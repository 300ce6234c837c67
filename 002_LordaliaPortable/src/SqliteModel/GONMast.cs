/*
 * Header row of a GON document with vendor, invoice and order references, totals, discounts, tax
 * splits and round-off. GONTran lines carry the same GONNo, together with TenantId and LocCode.
 */
namespace Lordalia.Portable.SqliteModel
{    
    public class GONMast
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        /// <summary>
        /// GONNo and PONo are ints defaulting to 0. The date fields reuse the GrnDate and
        /// GRNTransTime names from GrnMast.
        /// </summary>
        public int GONNo { get; set; }
        public string FinancialYearBill { get; set; }
        /// <summary>
        /// GrnDate, InvoiceDt, GRNTransTime and ModifiedDate are non-nullable, so each reads
        /// DateTime.MinValue until assigned.
        /// </summary>
        public System.DateTime GrnDate { get; set; }
        public string SalesInvNo { get; set; }
        public string VendorCode { get; set; }
        public decimal TotalAmt { get; set; }
        /// <summary>
        /// Free text, not a bool.
        /// </summary>
        public string Updated { get; set; }
        public System.DateTime InvoiceDt { get; set; }
        public int PONo { get; set; }
        public decimal MSchDisc { get; set; }
        public decimal MFixDisc { get; set; }
        public decimal MFixDiscPc { get; set; }
        public string ShipTo { get; set; }
        public string UserId { get; set; }
        public decimal MTaxInValue { get; set; }
        public decimal Roundoff { get; set; }
        public decimal OtherCharges { get; set; }
        public string Remarks { get; set; }
        public System.DateTime GRNTransTime { get; set; }
        public decimal CGSTVal { get; set; }
        public decimal SGSTVal { get; set; }
        public decimal IGSTVal { get; set; }
        public bool VATTrans { get; set; }
        public string SuppGSTType { get; set; }
        public decimal CESSVal { get; set; }
        public System.DateTime ModifiedDate { get; set; }
    }
}
