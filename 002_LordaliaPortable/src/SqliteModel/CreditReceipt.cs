/*
 * A record with a string key marked for sqlite-net and non-nullable amounts that default to 0.
 */
using SQLite;
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class CreditReceipt
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string Cust_Code { get; set; }
        /// <summary>
        /// Nothing here ties AvailableBalance to CreditAmount, UtilisedAmount or PaidAmount, so
        /// whoever sets them must keep them consistent.
        /// </summary>
        public decimal CreditAmount { get; set; }
        public decimal UtilisedAmount { get; set; }
        public decimal AvailableBalance { get; set; }
        public decimal PaidAmount { get; set; }
        public string PaymentCode { get; set; }
        public string Userid { get; set; }
        public int PosMachineNo { get; set; }
        public string LocCode { get; set; }
        public DateTime CreatedAt { get; set; }
    }
}
