/*
 * Maps a terminal's settings row for sqlite-net, keyed by its string Id;
 * TransactionPOSCounterLocal inherits every column, so a change here changes the stored copy's
 * table too.
 */
using SQLite;

namespace Lordalia.Portable.SqliteModel
{
    /// <summary>
    /// Settings and counters of one POS terminal, as the server's TransactionPOS list sends them.
    /// Flags such as Denomination and SalesDisplay are text compared with "true".
    /// </summary>
    public class TransactionPOSCounter
    {
        /// <summary>
        /// sqlite-net treats Id as the table key, so rows for different terminals need distinct
        /// Ids.
        /// </summary>
        [PrimaryKey]
        public string Id { get; set; }
        public string TenantID { get; set; }
        public string LocCode { get; set; }
        public int PosNo { get; set; }
        public string PosName { get; set; }
        public string DeviceUniqueId { get; set; }
        public string BillTemplate { get; set; }
        public string TemplateName { get; set; }
        public string BillPrefix { get; set; }
        public string ReceiptNo { get; set; }
        /// <summary>
        /// BillNo and ReceiptNo are text here, whereas BillMast.BillNo is an int, so moving a
        /// number between them needs a conversion.
        /// </summary>
        public string BillNo { get; set; }
        public string PaymentMode { get; set; }
        public string POSSINo { get; set; }
        public string ShiftNo { get; set; }
        public string EmailEnable { get; set; }
        public string SMSEnable { get; set; }
        /// <summary>
        /// Unlike PrintConfirmationEnabled below, the print, email and SMS switches are text, so a
        /// test must compare strings rather than read a bool.
        /// </summary>
        public string PrintBillEnable { get; set; }
        public bool PrintConfirmationEnabled { get; set; }
        public string PrintReason { get; set; }
        public string PrintCopies { get; set; }
        public string LoginOnEveryTransaction { get; set; }
        public string AllowNegativeBilling { get; set; }
        public string AskReason { get; set; }
        public string Denomination { get; set; }
        public string SalesDisplay { get; set; }
        public string PosWorkHours { get; set; }
        public string CustomerEnable { get; set; }
        public bool KOTPrint { get; set; }
        public string KOTPrintCopies { get; set; }
        public bool directTender { get; set; }
        public bool directTenderWithChange { get; set; }
        /// <summary>
        /// barcodeWeign, barcodeWeighnLength, CheckIsDigit and AvoidDigitLength are typed bool and
        /// int values, so a new instance holds false and 0 until they are set.
        /// </summary>
        public bool barcodeWeign { get; set; }
        public int barcodeWeighnLength { get; set; }
        public bool CheckIsDigit { get; set; }
        public int AvoidDigitLength { get; set; }
    }
}
