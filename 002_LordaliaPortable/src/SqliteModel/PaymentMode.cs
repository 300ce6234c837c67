/*
 * Holds one payment mode per TenantId and LocCode: code, name, currency, group, amount limits and
 * display icon, image and colour, with no key attribute.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class PaymentMode
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string CurrCode { get; set; }
        public string PayGroup { get; set; }
        /// <summary>
        /// MinAmount and MaxAmount default to 0 when unset; PaymentModeLocal makes both nullable.
        /// </summary>
        public decimal MinAmount { get; set; }
        public decimal MaxAmount { get; set; }
        public string FontIcon { get; set; }
        public DateTime ModifiedDate { get; set; }
        public string ImageUrl { get; set; }
        public string ColorCode { get; set; }
    }
}
