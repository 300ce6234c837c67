/*
 * A record holding two decimal rates, XRate and DXRate, an optional EdtDt time and a required
 * ModifiedDate. No rate is checked or derived here.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class CurrencyFile
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public string LocCode { get; set; }
        public string Country { get; set; }
        public string SwiftCode { get; set; }
        public string CurrCode { get; set; }
        public decimal XRate { get; set; }
        public DateTime? EdtDt { get; set; }
        public decimal DXRate { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
