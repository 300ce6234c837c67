/*
 * Three classes here carry text payloads, and every property in them is a string. APIResult holds
 * all of its sections. SKUResult holds a subset of those sections, without Type, TransactionPOS or
 * the three Bill sections. SKUFANDBData holds five MenuRaw sections that appear in neither of the
 * other two. Because everything is text, structured content arrives unparsed and each consumer
 * must turn it into objects itself.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class APIResult
    {
        /// <summary>
        /// Every property starts as null until assigned, so readers should expect null for any
        /// section left unset.
        /// </summary>
        public string Type { get; set; }
        public string SKUData { get; set; }
        public string SKUDate { get; set; }
        public string PaymentMasters { get; set; }
        public string CustomerMasters { get; set; }
        public string Promos { get; set; }
        public string SKUMultiPrice { get; set; }
        public string SKUBatch { get; set; }
        public string InvoicePrinters { get; set; }
        public string TransactionPOS { get; set; }
        public string UserModule { get; set; }
        public string StoreData { get; set; }
        public string BillMast { get; set; }
        public string BillTran { get; set; }
        public string BillPay { get; set; }
    }

    public class SKUResult
    {
        public string SKUData { get; set; }
        public string SKUDate { get; set; }
        public string PaymentMasters { get; set; }
        public string CustomerMasters { get; set; }
        public string Promos { get; set; }
        public string SKUMultiPrice { get; set; }
        public string SKUBatch { get; set; }
        public string InvoicePrinters { get; set; }

        // authentication
        public string UserModule { get; set; }
        public string StoreData { get; set; }
    }
    /// <summary>
    /// Shares no property names with the two classes above.
    /// </summary>
    public class SKUFANDBData
    {
        public string MenuRawLinkMasters { get; set; }
        public string MenuRawTakeAways { get; set; }
        public string MenuRawCyoMasters { get; set; }
        public string MenuRawCyoGroups { get; set; }
        public string MenuRawCyoLevels { get; set; }
    }
}
