/*
 * Holds one product rule of a promotion, with codes, quantities, DiscValue, audit users and
 * IsActive.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class PromoProduct
    {
        public string Id { get; set; }
        /// <summary>
        /// PromoCode is an int here but a string in PromosLocal, so matching them needs conversion;
        /// text "007" parses to 7, and 7 formats back as "7".
        /// </summary>
        public int PromoCode { get; set; }
        public string PromoType { get; set; }
        public string PromoProductType { get; set; }
        public string ProductCode { get; set; }
        public string OfferProductCode { get; set; }
        public string OfferType { get; set; }
        public decimal PurchaseQty { get; set; }
        public decimal DiscValue { get; set; }
        public decimal BogoQty { get; set; }
        public string CreatedBy { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public bool IsActive { get; set; }
    }
}
