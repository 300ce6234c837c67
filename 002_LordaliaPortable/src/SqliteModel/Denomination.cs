/*
 * Defines a denomination value for a payment mode and code at a tenant and location, with creator
 * and modifier IDs.
 */
namespace Lordalia.Portable.SqliteModel
{    
    using System;
    
    public class Denomination
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string PaymentMode { get; set; }
        public string PaymentCode { get; set; }
        /// <summary>
        /// Stored as text here, whereas EODUserSummary.DenominationValue is decimal, so moving
        /// values between them needs parsing.
        /// </summary>
        public string DenominationValue { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
        public Nullable<System.DateTime> ModifiedDate { get; set; }
    }
}
