/*
 * Defines a sqlite-net row for one product type keyed by Id, with name, icon, download tracking
 * and SKU total.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class ProductTypes
    {
        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string LocCode { get; set; }
        public string ProductName { get; set; }
        /// <summary>
        /// These timestamps and TotalSKUS are text, unlike the DateTime ModifiedDate, so comparing
        /// or adding them needs parsing first.
        /// </summary>
        public string CreatedAt { get; set; }
        public string UpdatedAt { get; set; }
        public string LastDownloadedSkuDate { get; set; }
        public string LastDownloadedDate { get; set; }
        public string LastDownloadedItem { get; set; }
        public string TotalSKUS { get; set; }
        public string FontIcon { get; set; }
        public DateTime ModifiedDate { get; set; }

    }
}
