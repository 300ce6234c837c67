/*
 * Summary row for one user, POS and payment code at a location. It combines system, counted and
 * difference sale values with denomination details.
 */
namespace Lordalia.Portable.SqliteModel
{    
    using System;
    
    public class EODUserSummary
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string PosNo { get; set; }
        public string UserId { get; set; }
        public string UniqueId { get; set; }
        public string PaymentCode { get; set; }
        public bool Denomition { get; set; }
        /// <summary>
        /// Nothing here derives SaleDifference or DenominationResult from the other values; each
        /// holds only what is assigned.
        /// </summary>
        public decimal SaleSystem { get; set; }
        public decimal SaleDifference { get; set; }
        public decimal SaleValue { get; set; }
        public string DenominationId { get; set; }
        public decimal DenominationValue { get; set; }
        public decimal DenominationCount { get; set; }
        public decimal DenominationResult { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<System.DateTime> ModifiedDate { get; set; }
    }
}
