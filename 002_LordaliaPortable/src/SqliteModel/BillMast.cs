using SQLite;
using System;

namespace Lordalia.Portable.SqliteModel
{
    /// <summary>
    /// Bill header, one row per bill. Its lines are the BillTran rows and its tenders the BillPay
    /// rows with the same LocCode, PosMachineNo and BillNo. UpdateMaster is "N" until the bill is
    /// uploaded.
    /// </summary>
    public class BillMast
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string LocCode { get; set; }
        public int? PosMachineNo { get; set; }
        public string UserId { get; set; }
        public int BillNo { get; set; }
        public string BillPrefix { get; set; }
        public string Counter { get; set; }
        public DateTime? BillDate { get; set; }
        public string BillMode { get; set; }
        public int RefundAgainstReceipt { get; set; }
        public string CusCode { get; set; }
        public string CustomerCode { get; set; }
        public decimal GrossTotal { get; set; }
        public decimal SubTotal { get; set; }
        public decimal NettTotal { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal TaxValue { get; set; }
        public decimal MRPTax { get; set; }
        public decimal NoRateTax { get; set; }
        public decimal TransFromTax { get; set; }
        public decimal CGSTVal { get; set; }
        public decimal SGSTVal { get; set; }
        public decimal IGSTVal { get; set; }
        public decimal CESSVal { get; set; }
        public decimal CessPercent { get; set; }
        public decimal CessAmount { get; set; }
        public decimal MdiscountPer { get; set; }
        public decimal MdiscountAmount { get; set; }
        public decimal InvLvlDiscAmountPrecentage { get; set; }
        public decimal PromoDiscvalue { get; set; }
        public decimal? RoundOffAmount { get; set; }
        public string UpdateMaster { get; set; }
    }
}
