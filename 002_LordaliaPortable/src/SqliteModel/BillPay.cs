using SQLite;
using System;

namespace Lordalia.Portable.SqliteModel
{
    /// <summary>
    /// One tender of a bill. TenderedChange is text: the change handed back out of Amount.
    /// </summary>
    public class BillPay
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string LocCode { get; set; }
        public int? PosMachineNo { get; set; }
        public string UserId { get; set; }
        public int BillNo { get; set; }
        public DateTime? BillDate { get; set; }
        public string PaymentCode { get; set; }
        public string CurrencyCode { get; set; }
        public string CardNo { get; set; }
        public decimal Amount { get; set; }
        public string TenderedChange { get; set; }
    }
}
