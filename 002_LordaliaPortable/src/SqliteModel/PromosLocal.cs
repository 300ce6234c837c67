/*
 * Defines two sqlite-net tables of promotions. PromosLocal is keyed by Id, so several rows may
 * share one PromoCode; PromosLocalModel is keyed by PromoCode, so it holds at most one row per
 * promotion, and it has no CustomerType, PromoProductType, ApplyAllSku or ModifiedDate.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class PromosLocal
    {
        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string PromoCode { get; set; }
        public string PromoName { get; set; }
      public string PromosType { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public bool NoEndDate { get; set; }
        public bool HappyHours { get; set; }
        /// <summary>
        /// FromTime and ToTime are TimeSpan values with no date part, held beside the FromDate and
        /// ToDate range.
        /// </summary>
        public TimeSpan FromTime { get; set; }
        public TimeSpan ToTime { get; set; }
        /// <summary>
        /// TotalBIllDiscount is text, not a decimal, so it has to be parsed before any arithmetic.
        /// </summary>
        public string TotalBIllDiscount { get; set; }
        public string ProductCode { get; set; }
        public string OfferProductCode { get; set; }
        public string OfferType { get; set; }
        public string CustomerType { get; set; }
        public decimal PurchaseQty { get; set; }
        public decimal DiscValue { get; set; }
        public decimal BogoQty { get; set; }
        public bool IsActive { get; set; }
        public DateTime ModifiedDate { get; set; }
        public string PromoProductType { get; set; }
        public bool ApplyAllSku { get; set; }

    }

    public class PromosLocalModel
    {
        
            /// <summary>
            /// Keying on PromoCode means inserting a second row with a code already present fails,
            /// unless sqlite-net's InsertOrReplace overwrites the first.
            /// </summary>
            [SQLite.PrimaryKey]
            public string PromoCode { get; set; }
            public string PromoName { get; set; }
            public string PromosType { get; set; }
            public System.DateTime FromDate { get; set; }
            public System.DateTime ToDate { get; set; }
            public bool NoEndDate { get; set; }
            public bool HappyHours { get; set; }
            public TimeSpan FromTime { get; set; }
            public TimeSpan ToTime { get; set; }
            public string TotalBIllDiscount { get; set; }
            public string ProductCode { get; set; }
            public string OfferProductCode { get; set; }
            public string OfferType { get; set; }
            public decimal PurchaseQty { get; set; }
            public decimal DiscValue { get; set; }
            public decimal BogoQty { get; set; }
            public bool IsActive { get; set; }
        }
    
}
