/*
 * Plain data classes with only string properties and no logic: promotion lines, a transaction's
 * bill parts with location, device and user, and audit text.
 */
namespace Lordalia.Portable.ViewModels
{
    public class PromoData
    {
        public string Description { get; set; }
        public string Promo { get; set; }
        public string Qty { get; set; }
        public string DiscAmount { get; set; }
        /// <summary>
        /// Read from App.CurrencyType when each instance is constructed, so later changes to
        /// App.CurrencyType leave existing instances unchanged.
        /// </summary>
        public string CurrencyType { get; set; } = App.CurrencyType;

    }

    public class TransactionModel
    {
        public string BillMast { get; set; }
        public string BillTran { get; set; }
        public string BillPay { get; set; }
        public string TransactionPosCounter { get; set; }
        public string SODUserSummeries { get; set; }
        public string LocCode { get; set; }
        public string DeviceId { get; set; }
        public string UserId { get; set; }
    }

    public class AuditSave
    {
        public string AuditData { get; set; }
    }


}
