/*
 * Stores batch rows for SKUs in a sqlite-net table keyed by Id, with expiry and manufacture dates,
 * day counts and a Deleted flag.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class SKU_batchLocal
    {
        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string TenantID { get; set; }
        public string LocCode { get; set; }
        public string SKuCode { get; set; }
        public string BatchNo { get; set; }
        public DateTime Expirydate { get; set; }
        /// <summary>
        /// Qoh is a string, so it must be parsed before comparing or summing quantities.
        /// </summary>
        public string Qoh { get; set; }
        public string Type { get; set; }
        public int NoOfDays { get; set; }
        public DateTime ManifactureDate { get; set; }
        public DateTime? LastUpdated { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public int MinimumExpiryDays { get; set; }
        public bool Deleted { get; set; }
    }
}
